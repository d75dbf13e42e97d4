/*
 * Defines the OwnerName data column: its DataColumn id, a string value type and the name
 * "OwnerName".
 */
using System;
using Alravio.Listener;
namespace Alravio.Listener.SQLEvents 
{
    [Serializable]
    public class SQLEventOwnerName : BaseSQLEvent, IDataColumn
    {
        public SQLEventOwnerName() 
        {
            _dataColumnId = DataColumn.OwnerName;
            _typeVal = TypeVal.STRING;
            _name = "OwnerName";
        }
    }
}
