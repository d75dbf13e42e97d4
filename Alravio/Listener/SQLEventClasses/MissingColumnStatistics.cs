/*
 * Describes the missing column statistics event class by id; with true its constructor adds two
 * columns, EventClass then TextData, and with false none.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class MissingColumnStatistics: SQLEventClassBase, IEventClass
	{
		public MissingColumnStatistics( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.MissingColumnStatistics;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventTextData() );
		}
	}
}
