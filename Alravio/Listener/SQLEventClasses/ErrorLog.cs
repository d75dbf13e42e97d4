using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the ErrorLog Event Class
	/// </summary>
	[Serializable]
    public class ErrorLog : SQLEventClassBase, IEventClass
	{
		#region Properties

		#endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ErrorLog(bool loadAllDataColumns)
		{
			// The id and an empty list must be set before LoadDefaultDataColumns, since Add walks
			// _dataColumns.
			_eventClassId = EventClass.ErrorLog;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Columns are kept in this order, and GetSQL emits its commands in the same order.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventError());
			this.Add(new SQLEventSeverity());
			this.Add(new SQLEventTextData());
		}

		#endregion

	}
}
