/*
 * Defines the SQLBatchCompleted event class with an empty column list. Passing true adds seven
 * defaults in order: event class, duration, end time, reads, writes, CPU and text data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class SQLBatchCompleted : SQLEventClassBase, IEventClass {
        public SQLBatchCompleted(bool loadAllDataColumns) {
            _eventClassId = EventClass.SQLBatchCompleted;
            _dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns) LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() {
            Add(new SQLEventEventClass());
            Add(new SQLEventDuration());
            Add(new SQLEventEndTime());
            Add(new SQLEventReads());
            Add(new SQLEventWrites());
            Add(new SQLEventCPU());
            Add(new SQLEventTextData());
        }
    }
}
