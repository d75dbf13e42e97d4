/*
 * Describes the lock timeout event class by id and optionally loads seven default columns, the
 * LockAcquired set with Duration placed before ObjectID.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class LockTimeout: SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Passing false skips the defaults, leaving an empty list.
		/// </summary>
		public LockTimeout( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.LockTimeout;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventMode() );
			Add( new SQLEventBinaryData() );
			Add( new SQLEventEndTime() );
			Add( new SQLEventDuration() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventIndexID() );
		}
	}
}
