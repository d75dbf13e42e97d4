using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region ExecPreparedSQL
	[Serializable()]
	public class ExecPreparedSQL : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public ExecPreparedSQL(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.ExecPreparedSQL;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers only the event class and the handle.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventHandle());
		}
	}
	#endregion
}
