using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Enables access to the IndexID Column
	/// </summary>
	[Serializable]
    public class SQLEventIndexID : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventIndexID()
		{
			_dataColumnId = DataColumn.IndexID;
			_typeVal = TypeVal.INT32;
			_name = "IndexID";
		}

		/// <summary>
		/// Returns the IndexID, or -1 when empty
		/// </summary>
		public int Value
		{
			get
			{
				// -1 is returned for empty text. Other text must be a valid Int32, or Parse
				// throws.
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
