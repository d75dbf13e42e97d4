/*
 * Defines the TargetLoginName column as a STRING, named after its DataColumn member.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventTargetLoginName: BaseSQLEvent, IDataColumn
	{
		public SQLEventTargetLoginName()
		{
			_dataColumnId = DataColumn.TargetLoginName;
			_typeVal = TypeVal.STRING;
			_name = "TargetLoginName";
		}
	}
}
