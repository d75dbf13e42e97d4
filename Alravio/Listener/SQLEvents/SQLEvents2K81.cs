using System;
using Alravio.Util;
using Alravio.Debug;
using System.Data.SqlTypes;

namespace Alravio.Listener.SQLEvents
{
    #region SQLEvents2K81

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
                long ret = long.Parse( Text );
                return ret;
            }
        }
    }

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
                long ret = long.Parse( Text );
                return ret;
            }
        }
    }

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
                // An empty column reads as -1. This is the only INT32 column here, so its Value
                // type matches its declared type.
                if ( Text == "" )
                    return -1;
                int ret = int.Parse( Text );
                return ret;
            }
        }
    }

    #endregion
}
