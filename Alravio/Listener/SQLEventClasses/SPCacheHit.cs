/*
 * Describes the SPCacheHit event class by id, with four optional default columns that match
 * SPCacheInsert's in the same order.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class SPCacheHit: SQLEventClassBase, IEventClass
	{
		public SPCacheHit( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.SPCacheHit;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		/// <summary>
		/// EventClass, ObjectID, ObjectName, TextData.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventObjectName() );
			Add( new SQLEventTextData() );
		}
	}
}
