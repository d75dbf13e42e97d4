/*
 * Defines the TargetUserName column as a STRING, named after its DataColumn member.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventTargetUserName: BaseSQLEvent, IDataColumn
	{
		public SQLEventTargetUserName()
		{
			_dataColumnId = DataColumn.TargetUserName;
			_typeVal = TypeVal.STRING;
			_name = "TargetUserName";
		}
	}
}
