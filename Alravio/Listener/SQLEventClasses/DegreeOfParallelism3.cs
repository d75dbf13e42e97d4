using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region DegreeOfParallelism3
	[Serializable()]
	public class DegreeOfParallelism3 : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public DegreeOfParallelism3(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.DegreeofParallelism3;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		public void LoadDefaultDataColumns()
		{
			// The same four columns as DegreeOfParallelism2.
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventEventSubClass());
			Add(new SQLEvents.SQLEventBinaryData());
			Add(new SQLEvents.SQLEventIntegerData());
		}
	}
	#endregion
}
