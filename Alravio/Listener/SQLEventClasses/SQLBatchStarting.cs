using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region SQLBatchStarting
	[Serializable()]
	public class SQLBatchStarting : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// When loadAllDataColumns is false the column list starts empty and columns are added by
		/// the caller.
		/// </summary>
		public SQLBatchStarting(bool loadAllDataColumns)
		{
			this._eventClassId = EventClass.SQLBatchStarting;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers the default columns for this event: the event class and the batch text.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventTextData());
		}
	}
	#endregion
}
