using System;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    /// <summary>
    /// Event class for SQLEvents
    /// </summary>
    [Serializable]
    public class ScanStopped : SQLEventClassBase, IEventClass
    {
        /// <summary>
        /// Constructor, load data columns or not
        /// </summary>
        /// <param name="loadAllDataColumns"></param>
        public ScanStopped( bool loadAllDataColumns)
        {
            // The id here ties this class to the event that Factory stores and restores by number.
            _eventClassId = EventClass.ScanStopped;
            _dataColumns = new System.Collections.Generic.List<IDataColumn>();
            // Passing false leaves the column list empty, so a caller can fill it, for example
            // from storage, without getting the default columns twice.
            if (loadAllDataColumns)
                LoadDefaultDataColumns();
        }

        /// <summary>
        /// Load Data Columns
        /// </summary>
        public void LoadDefaultDataColumns()
        {
            // These are the columns captured by default for this event. EventClass is always the
            // first column in each event class shown here.
            Add(new SQLEventEventClass());
            Add(new SQLEventMode());
            Add(new SQLEventEndTime());
            Add(new SQLEventDuration());
            Add(new SQLEventReads());
            Add(new SQLEventIndexID());
            Add(new SQLEventObjectID());
        }
    }
}
