using System;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    /// <summary>
    /// Event class for SQLEvents
    /// </summary>
    [Serializable]
    public class AuditChangeAuditEvent : SQLEventClassBase, IEventClass
    {
        /// <summary>
        /// Constructor, load data columns or not
        /// </summary>
        /// <param name="loadAllDataColumns"></param>
        public AuditChangeAuditEvent(bool loadAllDataColumns)
        {
            _eventClassId = EventClass.AuditChangeAuditEvent;
            _dataColumns = new System.Collections.Generic.List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        /// <summary>
        /// Load Data Columns
        /// </summary>
        public void LoadDefaultDataColumns()
        {
            // The success flag comes before the subclass in this list.
            Add(new SQLEventEventClass());
            Add(new SQLEventSuccess());
            Add(new SQLEventEventSubClass());
        }
    }
}
