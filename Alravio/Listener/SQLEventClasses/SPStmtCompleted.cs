/*
 * Defines the SPStmtCompleted event class: its id and an empty column list. A true constructor
 * argument adds five default columns in order: event class, event subclass, integer data, object
 * id and text data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
    [Serializable]
    public class SPStmtCompleted : SQLEventClassBase, IEventClass
    {
        public SPStmtCompleted(bool loadAllDataColumns) 
        {	
            _eventClassId = EventClass.SPStmtCompleted;
            _dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns) LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() 
        {
            Add(new SQLEventEventClass());
            Add(new SQLEventEventSubClass());
            Add(new SQLEventIntegerData());
            Add(new SQLEventObjectID());
            Add(new SQLEventTextData());
        }
    }
}
