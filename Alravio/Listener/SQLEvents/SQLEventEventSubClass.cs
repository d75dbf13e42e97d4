/*
 * Exposes the trace EventSubClass data column as a 32-bit integer.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventEventSubClass : BaseSQLEvent, IDataColumn
	{
		public SQLEventEventSubClass()
		{
			_dataColumnId = DataColumn.EventSubClass;
			_typeVal = TypeVal.INT32;
			_name = "EventSubClass";
		}
		public int Value
		{
			get
			{
				// Empty text yields -1, and non-numeric text makes Int32.Parse throw.
				if (this.Text == "") return -1;
				int tmp = Int32.Parse(Text);
				return tmp;
			}
		}
	}
}
