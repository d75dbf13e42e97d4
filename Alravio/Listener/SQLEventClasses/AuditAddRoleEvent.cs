/*
 * Pairs EventClass.AuditAddRoleEvent with six default columns, including the database, user and
 * role names.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class AuditAddRoleEvent : SQLEventClassBase, IEventClass {		        
        /// <summary>
        /// Passing false leaves the list empty; Factory.GetEventClassFromStorage relies on this
        /// before it adds the columns it has saved.
        /// </summary>
        public AuditAddRoleEvent(bool loadAllDataColumns) {
            this._eventClassId = EventClass.AuditAddRoleEvent;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
            
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventSuccess());
            this.Add(new SQLEventEventSubClass());
            this.Add(new SQLEventDatabaseName());
            this.Add(new SQLEventDBUserName());
            this.Add(new SQLEventRoleName());

        }

    }
}
