/*
 * Describes the SPCacheInsert event class by id; its four optional default columns are the same as
 * SPCacheHit's, in the same order.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class SPCacheInsert: SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// False leaves the list empty.
		/// </summary>
		public SPCacheInsert( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.SPCacheInsert;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventObjectName() );
			Add( new SQLEventTextData() );
		}
	}
}
