/*
 * Defines the LoginName column as a STRING with no parsing Value property.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventLoginName: BaseSQLEvent, IDataColumn
	{
		public SQLEventLoginName()
		{
			_dataColumnId = DataColumn.LoginName;
			_typeVal = TypeVal.STRING;
			_name = "LoginName";
		}
	}
}
