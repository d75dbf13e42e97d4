/*
 * Pairs EventClass.LockRelease with six default columns, among them end time, duration, object id
 * and index id.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class LockRelease : SQLEventClassBase , IEventClass {		        
        /// <summary>
        /// Renaming the class away from its enum member, or changing this one-bool constructor,
        /// stops Factory from creating it.
        /// </summary>
        public LockRelease(bool loadAllDataColumns) {
            this._eventClassId = EventClass.LockRelease;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventBinaryData());
            this.Add(new SQLEventEndTime());
            this.Add(new SQLEventDuration());
            this.Add(new SQLEventObjectID());
            this.Add(new SQLEventIndexID());
        }
    }
}
