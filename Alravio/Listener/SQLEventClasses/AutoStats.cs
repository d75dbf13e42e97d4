using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region AutoStats
	[Serializable()]
	public class AutoStats : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public AutoStats(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AutoStats;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();

		}
		/// <summary>
		/// Registers only the event class column.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
		}
	}
	#endregion
}
