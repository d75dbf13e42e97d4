/*
 * Defines the DatabaseName data column: its DataColumn id, a string value type and the name
 * "DatabaseName".
 */
using System;
using Alravio.Listener;
namespace Alravio.Listener.SQLEvents 
{
    [Serializable]
    public class SQLEventDatabaseName : BaseSQLEvent, IDataColumn 
    {
        public SQLEventDatabaseName() 
        {
            _dataColumnId = DataColumn.DatabaseName;
            _typeVal = TypeVal.STRING;
            _name = "DatabaseName";
        }
    }
}
