using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Enables access to the Start Time column
	/// </summary>
	[Serializable]
    public class SQLEventStartTime : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventStartTime()
		{
			_dataColumnId = DataColumn.StartTime;
			_typeVal = TypeVal.SYSTEMTIME;
			_name = "StartTime";
		}

		/// <summary>
		/// Returns a DateTime for the start time column, or DateTime.MinValue when empty
		/// </summary>
		public DateTime Value
		{
			get
			{
				// DateTime.MinValue marks an empty column. Non-empty text is parsed under the
				// current culture and throws if it cannot be parsed.
				if (this.Text == "")
					return DateTime.MinValue;
				else
				{
					DateTime dt = DateTime.Parse(this.Text);
					return dt;
				}

			}
		}
	}
}
