/*
 * Defines the INT32 NestLevel column; Value maps empty Text to -1 and parses anything else,
 * throwing FormatException on non-numeric text.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventNestLevel: BaseSQLEvent, IDataColumn
	{
		public SQLEventNestLevel()
		{
			_dataColumnId = DataColumn.NestLevel;
			_typeVal = TypeVal.INT32;
			_name = "NestLevel";
		}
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
