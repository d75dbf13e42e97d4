using System;

namespace Alravio.Listener.SQLEvents
{
	#region SQLEventLoginSID
	[Serializable()]
	public class SQLEventLoginSID : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Describes the LoginSID column, whose value is treated as hex.
		/// </summary>
		public SQLEventLoginSID()
		{
			_dataColumnId = DataColumn.LoginSID;
			_typeVal = TypeVal.HEX;
			_name = "LoginSID";
		}
	}
	#endregion
}
