/*
 * Defines the ObjectType column as INT32; Value returns -1 for empty Text and the parsed number
 * otherwise, for example "8" gives 8.
 */
using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class SQLEventObjectType: BaseSQLEvent, IDataColumn
	{
		public SQLEventObjectType()
		{
			_dataColumnId = DataColumn.ObjectType;
			_typeVal = TypeVal.INT32;
			_name = "ObjectType";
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
