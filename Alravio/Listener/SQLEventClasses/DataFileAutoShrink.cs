using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the DataFileAutoShrink Event Class
	/// </summary>
	[Serializable]
    public class DataFileAutoShrink : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public DataFileAutoShrink(bool loadAllDataColumns)
		{
			// The list is created before the optional load, because Add iterates it.
			_eventClassId = EventClass.DataFileAutoShrink;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}


		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// These are the same five columns as LogFileAutoShrink, and each class keeps its own
			// copy.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventEndTime());
			this.Add(new SQLEventDuration());
			this.Add(new SQLEventFileName());
			this.Add(new SQLEventIntegerData());
		}

		#endregion

	}
}
