/*
 * Defines the INT32 IntegerData column, whose Value gives -1 for empty Text and otherwise the
 * parsed number.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventIntegerData : BaseSQLEvent, IDataColumn
	{
		public SQLEventIntegerData() 
		{
			_dataColumnId = DataColumn.IntegerData;
			_typeVal = TypeVal.INT32;
			_name = "IntegerData";
		}
		public int Value
		{
			get 
			{ 
				if ( Text == "" )
					return -1;
				else 
				{
					Int32 sqlType = Int32.Parse( Text );
					return sqlType;
				}
			}
		}
		/// <summary>
		/// Each value is a distinct power of two: 2^8, 2^12, 2^16 and 2^20.
		/// </summary>
		public enum EventIntegerDataSQLDTCTransaction
		{
			ReadUncommitted = 256,
			ReadCommitted = 4096,
			RepeatableRead = 65536,
			Serializable = 1048576
		}
    }
}
