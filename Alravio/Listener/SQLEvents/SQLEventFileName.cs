/*
 * Describes the trace FileName data column, read as a string with no typed Value accessor.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	#region SQLEventFileName
	[Serializable()]
	public class SQLEventFileName : BaseSQLEvent, IDataColumn
	{
		public SQLEventFileName()
		{
			_dataColumnId = DataColumn.FileName;
			_typeVal = TypeVal.STRING;
			_name = "FileName";
		}
	}
	#endregion
}
