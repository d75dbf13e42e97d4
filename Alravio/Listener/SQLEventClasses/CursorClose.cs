/*
 * Defines the CursorClose event class: its id and an empty column list. When loadAllDataColumns is
 * true, the constructor adds two defaults, the event class column and then the handle column.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    [Serializable]
    public class CursorClose : SQLEventClassBase, IEventClass 
    {
        public CursorClose(bool loadAllDataColumns) 
        {	
            _eventClassId = EventClass.CursorClose;
            _dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns) LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() 
        {
            Add(new SQLEventEventClass());
            Add(new SQLEventHandle());
        }
    }
}
