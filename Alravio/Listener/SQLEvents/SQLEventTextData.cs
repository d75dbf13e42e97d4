using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Class encapsulating the TextData Column
	/// </summary>
	[Serializable]
    public class SQLEventTextData : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventTextData()
		{
			// The TextData column has no typed Value accessor, so callers read the raw Text as a
			// string.
			_dataColumnId = DataColumn.TextData;
			_typeVal = TypeVal.STRING;
			_name = "TextData";
		}

	}
}
