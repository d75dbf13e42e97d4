/*
 * Pairs EventClass.AuditServerStartsandStopsEvent with four default columns: event class,
 * subclass, login SID and login name.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class AuditServerStartsandStopsEvent : SQLEventClassBase, IEventClass {		        
        /// <summary>
        /// Factory builds this class by reflection with one bool argument, so this constructor
        /// signature must stay.
        /// </summary>
        public AuditServerStartsandStopsEvent(bool loadAllDataColumns) {
            this._eventClassId = EventClass.AuditServerStartsandStopsEvent;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
            
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventEventSubClass());
            this.Add(new SQLEventLoginSID());
            this.Add(new SQLEventLoginName());

        }

    }
}
