using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class SortWarning: SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// When the flag is false, the column list starts empty and defaults are skipped.
		/// </summary>
		public SortWarning( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.SortWarning;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		/// <summary>
		/// Only two default columns: the event class and the subclass.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventEventSubClass() );
		}
	}
}
