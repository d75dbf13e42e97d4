/*
 * Describes the lock acquired event class by id and optionally loads seven default columns.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class LockAcquired: SQLEventClassBase, IEventClass
	{
		public LockAcquired( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.LockAcquired;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		/// <summary>
		/// Same seven columns as LockTimeout, but here ObjectID comes before Duration; the two
		/// lists differ only in that order.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventMode() );
			Add( new SQLEventBinaryData() );
			Add( new SQLEventEndTime() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventDuration() );
			Add( new SQLEventIndexID() );
		}
	}
}
