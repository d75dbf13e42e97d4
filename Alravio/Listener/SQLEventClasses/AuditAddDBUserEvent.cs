/*
 * Describes the audit event for adding a database user. The constructor fixes the event class ID
 * and, when asked, fills the column list with the nine default columns that LoadDefaultDataColumns
 * adds in a fixed order.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable]
	public class AuditAddDBUserEvent : SQLEventClassBase, IEventClass
	{

		public AuditAddDBUserEvent(bool loadAllDataColumns)
		{
			//Event info (required)
			_eventClassId = EventClass.AuditAddDBUserEvent;
			_dataColumns = new List<IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}

		/// <summary>
		/// Public, so a caller that constructed with false can load the defaults later.
		/// </summary>
		public void LoadDefaultDataColumns()
		{	
			Add(new SQLEventEventClass());
			Add(new SQLEventSuccess());
			Add(new SQLEventEventSubClass());            
			Add(new SQLEventDatabaseName());
			Add(new SQLEventDBUserName());
			Add(new SQLEventTargetLoginSID());
			Add(new SQLEventTargetLoginName());
			Add(new SQLEventTargetUserName());
			Add(new SQLEventRoleName());
		}
	}
}
