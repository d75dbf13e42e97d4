using System;

namespace Alravio.Listener.SQLEvents 
{
	/// <summary>
	/// Read count column, held as a 64-bit integer.
	/// </summary>
	[Serializable]
	
	public class SQLEventReads : BaseSQLEvent, IDataColumn 
    {
		public SQLEventReads() 
        {
			_dataColumnId = DataColumn.Reads;
			_typeVal = TypeVal.INT64;
			_name = "Reads";
		}
	}
}
