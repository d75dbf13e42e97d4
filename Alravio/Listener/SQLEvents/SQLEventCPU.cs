/*
 * Defines the INT32 CPU column; Value gives -1 for empty Text and otherwise parses it, for example
 * "250" gives 250, throwing on non-numeric text.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventCPU: BaseSQLEvent, IDataColumn
	{
		public SQLEventCPU()
		{
			_dataColumnId = DataColumn.CPU;
			_typeVal = TypeVal.INT32;
			_name = "CPU";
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
	}
}
