using System;

namespace Alravio.Listener.SQLEvents
{
    /// <summary>
    /// Data column managing readonly member (column) records in the input database
    /// </summary>
    [Serializable]
    public class SQLEventMode : BaseSQLEvent, IDataColumn
    {
        public SQLEventMode()
        {
            _dataColumnId = DataColumn.Mode;
            _typeVal = TypeVal.INT32;
            _name = "Mode";
        }

        public int Value
        {
            get
            {
                // An empty column reads as -1. Value is an int, as the column is INT32.
                if ( Text == "" )
                    return -1;
                return int.Parse( Text );
            }
        }
    }
}
