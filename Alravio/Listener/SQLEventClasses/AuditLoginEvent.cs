using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region AuditLoginEvent
	[Serializable()]
	public class AuditLoginEvent : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public AuditLoginEvent(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AuditLoginEvent;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers success, text and binary data for the login.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventSuccess());
			Add(new SQLEvents.SQLEventTextData());
			Add(new SQLEvents.SQLEventBinaryData());
		}
	}
	#endregion
}
