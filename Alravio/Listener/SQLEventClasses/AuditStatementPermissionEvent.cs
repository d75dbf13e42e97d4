/*
 * Pairs EventClass.AuditStatementPermissionEvent with seven default columns, including the
 * permissions and the statement text alongside the database and user names.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class AuditStatementPermissionEvent : SQLEventClassBase, IEventClass {		        
        /// <summary>
        /// The class name must keep matching its enum member, ignoring case, or Factory returns
        /// null for this id. Passing false starts the list empty so that stored columns can be
        /// added.
        /// </summary>
        public AuditStatementPermissionEvent(bool loadAllDataColumns) {
            this._eventClassId = EventClass.AuditStatementPermissionEvent;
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
            this.Add(new SQLEventPermissions());
            this.Add(new SQLEventTextData());

        }

    }
}
