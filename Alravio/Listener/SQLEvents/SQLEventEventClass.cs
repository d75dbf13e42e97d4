/*
 * Describes the EventClass column of a SQL event. The constructor sets the column id, the string
 * type and the name, and Value reads the column's Text as an int.
 */
using System;
using Alravio.Util;
using Alravio.Debug;
using System.Data.SqlTypes;

namespace Alravio.Listener.SQLEvents
{
    #region SQLEvents

    /// <summary>
    /// Data column managing readonly member (column) records in the input database
    /// </summary>
    [Serializable]
    public class SQLEventEventClass : BaseSQLEvent, IDataColumn
    {
        public SQLEventEventClass()
        {
            _dataColumnId = DataColumn.EventClass;
            _typeVal = TypeVal.STRING;
            _name = "EventClass";
        }

        public int Value
        {
            get
            {
                // An empty Text gives -1. Any other Text that is not a whole number makes
                // int.Parse throw.
                if ( Text == "" )
                    return -1;
                return int.Parse( Text );
            }
        }
    }

    #endregion

}
