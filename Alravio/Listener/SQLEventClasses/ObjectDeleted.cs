/*
 * Pairs EventClass.ObjectDeleted with five default columns: event class, object type, object name,
 * object id and index id.
 */
using System;
using System.Collections.Generic;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class ObjectDeleted : SQLEventClassBase , IEventClass {		        
        /// <summary>
        /// Factory creates this class by name with one bool argument; passing false starts with no
        /// columns.
        /// </summary>
        public ObjectDeleted(bool loadAllDataColumns) {
            this._eventClassId = EventClass.ObjectDeleted;
            this._dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() {
            this.Add(new SQLEventEventClass());
            this.Add(new SQLEventObjectType());
            this.Add(new SQLEventObjectName());
            this.Add(new SQLEventObjectID());
            this.Add(new SQLEventIndexID());

        }

    }
}
