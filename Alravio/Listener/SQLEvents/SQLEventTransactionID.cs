using System;

namespace Alravio.Listener.SQLEvents
{
    /// <summary>
    /// Data column managing readonly member (column) records in the input database
    /// </summary>
    [Serializable]
    public class SQLEventTransactionID : BaseSQLEvent, IDataColumn
    {
        public SQLEventTransactionID()
        {
            _dataColumnId = DataColumn.TransactionID;
            _typeVal = TypeVal.INT64;
            _name = "TransactionID";
        }

        public long Value
        {
            get
            {
                if ( Text == "" )
                    return -1;
                return long.Parse( Text );
            }
        }
    }
}
