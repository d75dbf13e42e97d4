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
