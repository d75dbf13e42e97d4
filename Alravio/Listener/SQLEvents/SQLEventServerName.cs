/*
 * Describes the trace ServerName data column as a string, setting its ID, type and name in the
 * constructor.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
    [Serializable()]
    public class SQLEventServerName : BaseSQLEvent, IDataColumn
    {
        public SQLEventServerName()
        {
            _dataColumnId = DataColumn.ServerName;
            _typeVal = TypeVal.STRING;
            _name = "ServerName";
        }
    }
}
