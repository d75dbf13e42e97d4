/*
 * Defines the DataFileAutoGrow event class: its id and an empty column list. A true constructor
 * argument adds five default columns in order: event class, end time, duration, file name and
 * integer data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    [Serializable]
    public class DataFileAutoGrow : SQLEventClassBase, IEventClass
    {
        public DataFileAutoGrow(bool loadAllDataColumns) 
        {	
            _eventClassId = EventClass.DataFileAutoGrow;
            _dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns) LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() 
        {
            Add(new SQLEventEventClass());
            Add(new SQLEventEndTime());
            Add(new SQLEventDuration());
            Add(new SQLEventFileName());
            Add(new SQLEventIntegerData());
        }
    }
}
