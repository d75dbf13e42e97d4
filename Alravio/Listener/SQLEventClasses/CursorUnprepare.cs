using System;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    /// <summary>
    /// Event class for SQLEvents
    /// </summary>
    [Serializable]
    public class CursorUnprepare : SQLEventClassBase, IEventClass
    {
        /// <summary>
        /// Constructor, load data columns or not
        /// </summary>
        /// <param name="loadAllDataColumns"></param>
        public CursorUnprepare(bool loadAllDataColumns)
        {
            _eventClassId = EventClass.CursorUnprepare;
            _dataColumns = new System.Collections.Generic.List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        /// <summary>
        /// Load Data Columns
        /// </summary>
        public void LoadDefaultDataColumns()
        {
            // Only the handle is collected alongside the event class.
            Add(new SQLEventEventClass());
            Add(new SQLEventHandle());
        }
    }
}
