/*
 * Defines the HostName data column: its DataColumn id, a string value type and the name
 * "HostName".
 */
using System;
using Alravio.Listener;
namespace Alravio.Listener.SQLEvents 
{
    [Serializable]
    public class SQLEventHostName : BaseSQLEvent, IDataColumn 
    {
        public SQLEventHostName() 
        {
            _dataColumnId = DataColumn.HostName;
            _typeVal = TypeVal.STRING;
            _name = "HostName";
        }
    }
}
