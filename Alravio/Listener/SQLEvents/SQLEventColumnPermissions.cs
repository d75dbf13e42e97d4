/*
 * Defines the ColumnPermissions column as INT32, named after its DataColumn member.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventColumnPermissions: BaseSQLEvent, IDataColumn
	{
		public SQLEventColumnPermissions()
		{
			_dataColumnId = DataColumn.ColumnPermissions;
			_typeVal = TypeVal.INT32;
			_name = "ColumnPermissions";
		}
		/// <summary>
		/// Returns -1 for empty Text, otherwise Int32.Parse of it; for example "7" gives 7.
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
