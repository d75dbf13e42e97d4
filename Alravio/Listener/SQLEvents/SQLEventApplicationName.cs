using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Class encapsulating the ApplicationName Column
	/// </summary>
	[Serializable]
    public class SQLEventApplicationName : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventApplicationName()
		{
			// String column with no typed accessor; callers read Text directly.
			_dataColumnId = DataColumn.ApplicationName;
			_typeVal = TypeVal.STRING;
			_name = "ApplicationName";
		}
	}
}
