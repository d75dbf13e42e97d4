using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// Enables access to the Success column
	/// </summary>
	[Serializable]
    public class SQLEventSuccess : BaseSQLEvent, IDataColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SQLEventSuccess()
		{
			_dataColumnId = DataColumn.Success;
			_typeVal = TypeVal.INT32;
			_name = "Success";
		}

		/// <summary>
		/// Returns the value of the Success column, or -1 when empty
		/// </summary>
		public int Value
		{
			get
			{
				// An empty Text means the column carried no value for this event, so -1 stands in;
				// any other text must parse as an Int32 or Parse throws.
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
