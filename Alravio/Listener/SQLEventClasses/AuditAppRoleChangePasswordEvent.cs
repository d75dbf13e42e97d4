/*
 * Defines the event class with id EventClass.AuditAppRoleChangePasswordEvent, starting with an
 * empty column list. Passing true to the constructor fills that list with six default columns, in
 * the order LoadDefaultDataColumns adds them. Passing false leaves the list empty for the caller
 * to fill.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses 
{
    [Serializable]
    public class AuditAppRoleChangePasswordEvent : SQLEventClassBase, IEventClass 
    {
        public AuditAppRoleChangePasswordEvent(bool loadAllDataColumns) 
        {	
            _eventClassId = EventClass.AuditAppRoleChangePasswordEvent;
            _dataColumns = new List<IDataColumn>();
            if (loadAllDataColumns) LoadDefaultDataColumns();
        }

        public void LoadDefaultDataColumns() 
        {
            Add(new SQLEventEventClass());
            Add(new SQLEventSuccess());
            Add(new SQLEventEventSubClass());
            Add(new SQLEventDatabaseName());
            Add(new SQLEventDBUserName());
            Add(new SQLEventRoleName());
        }
    }
}
