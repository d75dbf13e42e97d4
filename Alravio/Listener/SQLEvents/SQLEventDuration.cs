using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventDuration : BaseSQLEvent, IDataColumn
	{
		public SQLEventDuration() 
		{
			_dataColumnId = DataColumn.Duration;
			_typeVal = TypeVal.INT64;
			_name = "Duration";
		}
		/// <summary>
		/// Empty text gives -1. Text that is not a number makes Int64.Parse throw.
		/// </summary>
		public long Value
		{
			get 
			{ 
				if ( Text == "" )
					return -1;
				else 
				{
					Int64 sqlType = Int64.Parse( Text );
					return sqlType;
				}
			}
		}
	}
}
