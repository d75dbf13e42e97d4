/*
 * Pairs EventClass.LogFileAutoGrow with five default columns: event class, end time, duration,
 * file name and integer data.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class LogFileAutoGrow : SQLEventClassBase, IEventClass {

        /// <summary>
        /// Factory calls this constructor by reflection; passing false leaves the list empty so
        /// that only stored columns are added.
        /// </summary>
        public LogFileAutoGrow(bool loadAllDataColumns) {
            this._eventClassId = EventClass.LogFileAutoGrow;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();            
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventEndTime());
            this.Add(new SQLEventDuration());
            this.Add(new SQLEventFileName());
            this.Add(new SQLEventIntegerData());
        }
    }
}
