/*
 * Describes the missing join predicate event class by id; its default set is one column,
 * EventClass, added only when the constructor gets true.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class MissingJoinPredicate: SQLEventClassBase, IEventClass
	{
		public MissingJoinPredicate( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.MissingJoinPredicate;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
		}
	}
}
