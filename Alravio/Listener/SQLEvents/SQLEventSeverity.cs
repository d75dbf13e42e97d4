using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Enables access to the Severity column
	/// </summary>
	[Serializable]
    public class SQLEventSeverity : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventSeverity()
		{
			_dataColumnId = DataColumn.Severity;
			_typeVal = TypeVal.INT32;
			_name = "Severity";
		}

		/// <summary>
		/// Returns the value of the Severity column, or -1 when empty
		/// </summary>
		public int Value
		{
			get
			{
				// -1 signals an empty column. A non-numeric Text throws from Int32.Parse.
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
