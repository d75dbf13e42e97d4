using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region AuditLogoutEvent
	[Serializable()]
	public class AuditLogoutEvent : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public AuditLogoutEvent(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AuditLogoutEvent;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers success, end time, duration, reads, writes and CPU for the session that logged
		/// out.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventSuccess());
			Add(new SQLEvents.SQLEventEndTime());
			Add(new SQLEvents.SQLEventDuration());
			Add(new SQLEvents.SQLEventReads());
			Add(new SQLEvents.SQLEventWrites());
			Add(new SQLEvents.SQLEventCPU());
		}
	}
	#endregion
}
