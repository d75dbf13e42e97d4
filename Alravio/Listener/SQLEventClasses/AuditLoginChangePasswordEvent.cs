/*
 * Describes the audit event for a login password change. The constructor sets the event class ID
 * and, when asked, loads the five default columns, ending with the target login's SID and name.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable]
	public class AuditLoginChangePasswordEvent : SQLEventClassBase, IEventClass
	{

		public AuditLoginChangePasswordEvent(bool loadAllDataColumns)
		{
			//Event info (required)
			_eventClassId = EventClass.AuditLoginChangePasswordEvent;
			_dataColumns = new List<IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}

		/// <summary>
		/// Public, so columns can be loaded after constructing with false.
		/// </summary>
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
