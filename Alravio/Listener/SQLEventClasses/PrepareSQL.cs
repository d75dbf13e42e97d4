/*
 * Pairs EventClass.PrepareSQL with two default columns, the event class and the handle.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class PrepareSQL : SQLEventClassBase , IEventClass {		        
        /// <summary>
        /// Factory relies on this one-bool constructor; passing false leaves the list empty for
        /// stored columns.
        /// </summary>
        public PrepareSQL(bool loadAllDataColumns) {
            this._eventClassId = EventClass.PrepareSQL;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventHandle());
        }

    }
}
