/*
 * Defines the Error data column as a 32-bit integer and adds Value, which reads the column's Text
 * as an int.
 */
using System;
using Alravio.Listener;
namespace Alravio.Listener.SQLEvents 
{
    [Serializable]
    public class SQLEventError : BaseSQLEvent, IDataColumn 
    {
        public SQLEventError() 
        {
            _dataColumnId = DataColumn.Error;
            _typeVal = TypeVal.INT32;
            _name = "Error";
        }

        /// <summary>
        /// Empty Text gives -1; otherwise int.Parse is used, so "12" gives 12 and non-numeric text
        /// throws FormatException.
        /// </summary>
        public int Value 
        {
            get
            {
                if (Text == "") 
                    return -1;
                else
                {
                    int val = int.Parse(Text);
                        return val;
                }
            }
        }
    }
}
