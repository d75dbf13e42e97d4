using System;

namespace Alravio.Listener.SQLEvents
{
    /// <summary>
    /// Class encapsulating the NTDomainName Column
    /// </summary>
	[Serializable]
    public class SQLEventNTDomainName : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventNTDomainName()
		{
			// The NTDomainName column is a string, so it has no typed Value accessor; callers read
			// Text directly.
			_dataColumnId = DataColumn.NTDomainName;
			_typeVal = TypeVal.STRING;
			_name = "NTDomainName";
		}

	}
}
