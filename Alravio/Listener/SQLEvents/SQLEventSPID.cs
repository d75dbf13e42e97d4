/*
 * Exposes the trace SPID data column, parsed from its text as a 32-bit integer.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
    [Serializable()]
    public class SQLEventSPID : BaseSQLEvent, IDataColumn
    {
        public SQLEventSPID()
        {
            _dataColumnId = DataColumn.SPID;
            _typeVal = TypeVal.INT32;
            _name = "SPID";
        }
        public int Value
        {
            get
            {
                // -1 stands for an empty column, so Int32.Parse never sees empty text.
                if (this.Text == "") return -1;
                int tmp = Int32.Parse(Text);
                return tmp;
            }
        }
    }
}
