/*
 * Describes the login grant, deny or revoke audit event. It keeps the same five default columns as
 * the password-change event and loads them only when the constructor is passed true.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable]
	public class AuditLoginGDREvent : SQLEventClassBase, IEventClass
	{

		public AuditLoginGDREvent(bool loadAllDataColumns)
		{
			//Event info (required)
			_eventClassId = EventClass.AuditLoginGDREvent;
			_dataColumns = new List<IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}

		public void LoadDefaultDataColumns()
		{	
			Add(new SQLEventEventClass());
			Add(new SQLEventSuccess());
			Add(new SQLEventEventSubClass());            
			Add(new SQLEventTargetLoginSID());
			Add(new SQLEventTargetLoginName());
		}
	}
}
