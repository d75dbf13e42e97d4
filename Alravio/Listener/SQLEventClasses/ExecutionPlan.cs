/*
 * Pairs EventClass.ExecutionPlan with five default columns: event class, binary data, object id,
 * integer data and text data.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class ExecutionPlan : SQLEventClassBase , IEventClass {		        
        /// <summary>
        /// Factory creates this class by name with one bool argument; passing false yields an empty
        /// list for stored columns to fill.
        /// </summary>
        public ExecutionPlan(bool loadAllDataColumns) {
            this._eventClassId = EventClass.ExecutionPlan;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();            
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventBinaryData());
            this.Add(new SQLEventObjectID());
            this.Add(new SQLEventIntegerData());
            this.Add(new SQLEventTextData());
        }

    }
}
