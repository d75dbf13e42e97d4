/*
 * Pairs EventClass.ShowPlanStatistics with four default columns: event class, binary data, integer
 * data and text data.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class ShowPlanStatistics : SQLEventClassBase , IEventClass {		        
        /// <summary>
        /// Factory creates this class by name through this constructor; passing false leaves the
        /// column list empty.
        /// </summary>
        public ShowPlanStatistics(bool loadAllDataColumns) {
            this._eventClassId = EventClass.ShowPlanStatistics;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventBinaryData());
            this.Add(new SQLEventIntegerData());
            this.Add(new SQLEventTextData());
        }
    }
}
