/*
 * Exposes the trace EndTime data column, typed as a system time, and parses its text into a
 * DateTime.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventEndTime : BaseSQLEvent, IDataColumn
	{
		public SQLEventEndTime()
		{
			_dataColumnId = DataColumn.EndTime;
			_typeVal = TypeVal.SYSTEMTIME;
			_name = "EndTime";
		}
		public DateTime Value
		{
			get
			{
				// Empty text maps to DateTime.MinValue.
				if (this.Text == "") return DateTime.MinValue;
				DateTime tmp = DateTime.Parse(Text);
				return tmp;
			}
		}
	}
}
