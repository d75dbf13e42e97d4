using System;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    /// <summary>
    /// Event class for SQLEvents
    /// </summary>
    [Serializable]
    public class DegreeOfParallelism1 : SQLEventClassBase, IEventClass
    {
        /// <summary>
        /// Constructor, load data columns or not
        /// </summary>
        /// <param name="loadAllDataColumns"></param>
        public DegreeOfParallelism1(bool loadAllDataColumns)
        {
            _eventClassId = EventClass.DegreeofParallelism1;
            _dataColumns = new System.Collections.Generic.List<IDataColumn>();
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        /// <summary>
        /// Load Data Columns
        /// </summary>
        public void LoadDefaultDataColumns()
        {
            // Subclass, binary and integer data columns carry the details of this event.
            Add(new SQLEventEventClass());
            Add(new SQLEventEventSubClass());
            Add(new SQLEventBinaryData());
            Add(new SQLEventIntegerData());
        }
    }
}
