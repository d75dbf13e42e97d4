/*
 * Defines the INT32 ClientProcessID column.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventClientProcessID : BaseSQLEvent, IDataColumn
	{
		public SQLEventClientProcessID() 
		{
			_dataColumnId = DataColumn.ClientProcessID;
			_typeVal = TypeVal.INT32;
			_name = "ClientProcessID";
		}
		/// <summary>
		/// Empty Text gives -1, which can't be told apart from a parsed "-1"; text outside int
		/// range makes Int32.Parse throw OverflowException.
		/// </summary>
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
	}
}
