using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Class encapsulating the DatabaseID Column
	/// </summary>
	[Serializable]
    public class SQLEventDatabaseID : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventDatabaseID()
		{
			_dataColumnId = DataColumn.DatabaseID;
			_typeVal = TypeVal.INT32;
			_name = "DatabaseID";
		}

		/// <summary>
		/// Returns the DatabaseId, or -1 when empty
		/// </summary>
		public int Value
		{
			get
			{
				// An empty Text yields -1 instead of throwing, so a real database id can't be told
				// apart from "no value" by that number.
				if (this.Text == "")
					return -1;
				else
				{
					int i = Int32.Parse(this.Text);
					return i;
				}

			}
		}

	}
}
