using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region CursorRecompile
	[Serializable()]
	public class CursorRecompile : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public CursorRecompile(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.CursorRecompile;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// The same columns as ExecPreparedSQL: the event class and the handle.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventHandle());
		}
	}
	#endregion
}
