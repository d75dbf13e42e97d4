using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region ScanStarted
	[Serializable()]
	public class ScanStarted : SQLEventClassBase, IEventClass
	{
		public ScanStarted(bool loadAllDataColumns)
		{
			// Starts with an empty column list unless loadAllDataColumns is set.
			_eventClassId = EventClass.ScanStarted;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// The five default data columns of a scan-started event, added in this order.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventMode());
			Add(new SQLEvents.SQLEventObjectID());
			Add(new SQLEvents.SQLEventIndexID());
			Add(new SQLEvents.SQLEventTransactionID());
		}
	}
	#endregion
}
