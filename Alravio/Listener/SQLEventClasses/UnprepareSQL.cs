/*
 * Defines the UnprepareSQL event class: its id and an empty column list. When loadAllDataColumns
 * is true, the constructor adds the event class column and then the handle column.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    [Serializable]
    public class UnprepareSQL : SQLEventClassBase, IEventClass 
    {
        public UnprepareSQL(bool loadAllDataColumns) 
        {	
            _eventClassId = EventClass.UnprepareSQL;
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
