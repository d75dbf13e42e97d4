/*
 * Defines the BinaryData column as HEX, named after its DataColumn member.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventBinaryData: BaseSQLEvent, IDataColumn
	{
		public SQLEventBinaryData()
		{
			_dataColumnId = DataColumn.BinaryData;
			_typeVal = TypeVal.HEX;
			_name = "BinaryData";
		}
	}
}
