/*
 * Defines the RoleName column as a STRING; it has no parsing Value property.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventRoleName: BaseSQLEvent, IDataColumn
	{
		public SQLEventRoleName()
		{
			_dataColumnId = DataColumn.RoleName;
			_typeVal = TypeVal.STRING;
			_name = "RoleName";
		}
	}
}
