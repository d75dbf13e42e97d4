using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Enables access to the State column
	/// </summary>
	[Serializable]
    public class SQLEventState : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventState()
		{
			_dataColumnId = DataColumn.State;
			_typeVal = TypeVal.INT32;
			_name = "State";
		}

		/// <summary>
		/// Returns the value of the State column, or -1 when empty
		/// </summary>
		public int Value
		{
			get
			{
				// Empty Text maps to -1. Text that is not empty and not an integer makes
				// Int32.Parse throw a FormatException.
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
