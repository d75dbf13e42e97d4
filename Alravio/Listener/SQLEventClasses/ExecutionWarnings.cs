using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the ExecutionWarnings Event Class
	/// </summary>
	[Serializable]
    public class ExecutionWarnings : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ExecutionWarnings(bool loadAllDataColumns)
		{
			// _dataColumns must be non-null before any Add, Get or Exists call, so it is created
			// here.
			_eventClassId = EventClass.ExecutionWarnings;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Three defaults. Adding any of these ids again later replaces the entry instead of
			// growing the list.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventEventSubClass());
			this.Add(new SQLEventError());
		}

		#endregion

	}
}
