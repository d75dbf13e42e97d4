using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventReads : BaseSQLEvent, IDataColumn
	{
		public SQLEventReads() 
		{
			_dataColumnId = DataColumn.Reads;
			_typeVal = TypeVal.INT64;
			_name = "Reads";
		}
		/// <summary>
		/// Empty text gives -1. Text that is not a number makes Int32.Parse throw.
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
