/*
 * Defines the NTUserName column as a STRING, named after its DataColumn member.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventNTUserName : BaseSQLEvent, IDataColumn
	{
		public SQLEventNTUserName() 
		{
			_dataColumnId = DataColumn.NTUserName;
			_typeVal = TypeVal.STRING;
			_name = "NTUserName";
		}
	}
}
