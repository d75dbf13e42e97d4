using System;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    /// <summary>
    /// Event class for SQLEvents
    /// </summary>
    [Serializable]
    public class Attention : SQLEventClassBase, IEventClass
    {
        /// <summary>
        /// Constructor, load data columns or not
        /// </summary>
        /// <param name="loadAllDataColumns"></param>
        public Attention(bool loadAllDataColumns)
        {
            _eventClassId = EventClass.Attention;
            _dataColumns = new System.Collections.Generic.List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        /// <summary>
        /// Load Data Columns
        /// </summary>
        public void LoadDefaultDataColumns()
        {
            // Only the event class column is captured by default for this event.
            Add(new SQLEventEventClass());
        }
    }
}
