/*
 * Defines an audit event class that pairs its event class id with a list of data columns. The
 * constructor always creates the list empty and fills it with defaults only when asked.
 */
using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses {
	[Serializable]
	public class AuditObjectDerivedPermissionEvent : SQLEventClassBase, IEventClass {
		public AuditObjectDerivedPermissionEvent(bool loadAllDataColumns) {
			_eventClassId = Alravio.Listener.EventClass.AuditObjectDerivedPermissionEvent;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			// Passing false leaves the column list empty.
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}

		/// <summary>
		/// Adds nine columns through the base class Add, with the event class column first and the
		/// text data column last.
		/// </summary>
		public void LoadDefaultDataColumns() {
			Add(new Alravio.Listener.SQLEvents.SQLEventEventClass());
			Add(new Alravio.Listener.SQLEvents.SQLEventSuccess());
			Add(new Alravio.Listener.SQLEvents.SQLEventEventSubClass());
			Add(new Alravio.Listener.SQLEvents.SQLEventDBUserName());
			Add(new Alravio.Listener.SQLEvents.SQLEventDatabaseName());
			Add(new Alravio.Listener.SQLEvents.SQLEventObjectType());
			Add(new Alravio.Listener.SQLEvents.SQLEventObjectName());
			Add(new Alravio.Listener.SQLEvents.SQLEventOwnerName());
			Add(new Alravio.Listener.SQLEvents.SQLEventTextData());
		}
	}

}
