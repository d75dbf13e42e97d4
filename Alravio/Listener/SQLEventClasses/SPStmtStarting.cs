/*
 * Describes the SPStmtStarting event class by id; true loads four columns, EventClass,
 * EventSubClass, ObjectID and TextData, and false leaves the list empty.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class SPStmtStarting: SQLEventClassBase, IEventClass
	{
		public SPStmtStarting( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.SPStmtStarting;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventEventSubClass() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventTextData() );
		}
	}
}
