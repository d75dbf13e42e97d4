/*
 * Describes the SPCacheMiss event class by id; unlike the hit and insert classes it defaults to
 * three columns, with EventSubClass in place of ObjectID and TextData.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class SPCacheMiss: SQLEventClassBase, IEventClass
	{
		public SPCacheMiss( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.SPCacheMiss;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventEventSubClass() );
			Add( new SQLEventObjectName() );
		}
	}
}
