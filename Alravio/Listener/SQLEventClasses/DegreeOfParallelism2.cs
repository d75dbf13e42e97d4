using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region DegreeOfParallelism2
	[Serializable()]
	public class DegreeOfParallelism2 : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public DegreeOfParallelism2(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.DegreeofParallelism2;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// The same four columns as DegreeOfParallelism3.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventEventSubClass());
			Add(new SQLEvents.SQLEventBinaryData());
			Add(new SQLEvents.SQLEventIntegerData());
		}
	}
	#endregion
}
