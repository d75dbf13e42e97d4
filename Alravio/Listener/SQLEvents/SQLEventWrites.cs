using System;

namespace Alravio.Listener.SQLEvents
{
    /// <summary>
    /// Data column managing readonly member (column) records in the input database
    /// </summary>
    [Serializable]
    public class SQLEventWrites : BaseSQLEvent, IDataColumn
    {
        public SQLEventWrites()
        {
            _dataColumnId = DataColumn.Writes;
            _typeVal = TypeVal.INT64;
            _name = "Writes";
        }

        public long Value
        {
            get
            {
                // An empty column reads as -1, and non-numeric text throws FormatException.
                if ( Text == "" )
                    return -1;
                return long.Parse( Text );
            }
        }
    }
}
