/*
 * Defines the ObjectName column as a STRING with no typed Value property.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventObjectName: BaseSQLEvent, IDataColumn
	{
		public SQLEventObjectName()
		{
			_dataColumnId = DataColumn.ObjectName;
			_typeVal = TypeVal.STRING;
			_name = "ObjectName";
		}
	}
}
