using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the LogFileAutoShrink Event Class
	/// </summary>
	[Serializable]
    public class LogFileAutoShrink : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public LogFileAutoShrink(bool loadAllDataColumns)
		{
			// The list must be initialised before LoadDefaultDataColumns, because Add reads
			// _dataColumns.Count.
			_eventClassId = EventClass.LogFileAutoShrink;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}


		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Same five columns, in the same order, as DataFileAutoShrink. Changing one does not
			// change the other.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventEndTime());
			this.Add(new SQLEventDuration());
			this.Add(new SQLEventFileName());
			this.Add(new SQLEventIntegerData());
		}
		#endregion
	}
}
