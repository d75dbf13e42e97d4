/*
 * Defines the DBUserName data column: its DataColumn id, a string value type and the name
 * "DBUserName".
 */
using System;
using Alravio.Listener;
namespace Alravio.Listener.SQLEvents 
{
    [Serializable]
    public class SQLEventDBUserName : BaseSQLEvent, IDataColumn 
    {
        public SQLEventDBUserName() 
        {
            _dataColumnId = DataColumn.DBUserName;
            _typeVal = TypeVal.STRING;
            _name = "DBUserName";
        }

    }
}
