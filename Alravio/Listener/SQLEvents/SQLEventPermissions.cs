/*
 * Exposes the trace Permissions data column as a 32-bit integer.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventPermissions : BaseSQLEvent, IDataColumn
	{
		public SQLEventPermissions()
		{
			_dataColumnId = DataColumn.Permissions;
			_typeVal = TypeVal.INT32;
			_name = "Permissions";
		}
		public int Value
		{
			get
			{
				// An empty Text means no value, reported as -1.
				if (this.Text == "") return -1;
				int tmp = Int32.Parse(Text);
				return tmp;
			}
		}

	}
}
