using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Enables access to the Handle column
	/// </summary>
	[Serializable]
    public class SQLEventHandle : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventHandle()
		{
			// The Handle column is typed INT32, so Value parses its Text as an integer.
			_dataColumnId = DataColumn.Handle;
			_typeVal = TypeVal.INT32;
			_name = "Handle";
		}

		/// <summary>
		/// Returns the value of the Handle column, or -1 when empty
		/// </summary>
		public int Value
		{
			get
			{
				// -1 is returned for empty Text. Non-numeric text throws from Int32.Parse.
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
