/*
 * Pairs EventClass.SQLStmtStarting with four default columns: event class, object id, nest level
 * and text data.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class SQLStmtStarting : SQLEventClassBase , IEventClass {		        
        /// <summary>
        /// Factory builds this class by reflection with one bool; passing false starts empty so
        /// that stored columns can be added.
        /// </summary>
        public SQLStmtStarting(bool loadAllDataColumns) {
            this._eventClassId = EventClass.SQLStmtStarting;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();            
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventObjectID());
            this.Add(new SQLEventNestLevel());
            this.Add(new SQLEventTextData());
        }

    }
}
