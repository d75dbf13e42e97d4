/*
 * Defines the ShowPlanText event class: its id and an empty column list. A true constructor
 * argument adds four default columns in order: event class, binary data, integer data and text
 * data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    [Serializable]
    public class ShowPlanText : SQLEventClassBase, IEventClass 
    {
        public ShowPlanText(bool loadAllDataColumns) 
        {	
            _eventClassId = EventClass.ShowPlanText;
            _dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns) LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() 
        {
            Add(new SQLEventEventClass());
            Add(new SQLEventBinaryData());
            Add(new SQLEventIntegerData());
            Add(new SQLEventTextData());
        }
    }
}
