/*
 * Defines the TargetLoginSID column as HEX, like BinaryData, rather than STRING.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventTargetLoginSID : BaseSQLEvent, IDataColumn
	{
		public SQLEventTargetLoginSID()
		{
			_dataColumnId = DataColumn.TargetLoginSID;
			_typeVal = TypeVal.HEX;
			_name = "TargetLoginSID";
		}
	}
}
