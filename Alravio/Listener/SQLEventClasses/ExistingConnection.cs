/*
 * Defines the ExistingConnection event class: its id and an empty column list. When
 * loadAllDataColumns is true, it also gets two default columns, the event class column followed by
 * binary data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    [Serializable]
    public class ExistingConnection : SQLEventClassBase, IEventClass
    {
        public ExistingConnection(bool loadAllDataColumns) 
        {	
            _eventClassId = EventClass.ExistingConnection;
            _dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns) LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() 
        {
            Add(new SQLEventEventClass());
            Add(new SQLEventBinaryData());
        }
    }
}
