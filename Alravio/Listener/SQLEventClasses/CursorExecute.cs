using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the CursorExecute Event Class
	/// </summary>
	[Serializable]
    public class CursorExecute : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public CursorExecute(bool loadAllDataColumns)
		{
			// Passing false yields an empty list. GetSQL still adds EventClass and SPID.
			_eventClassId = EventClass.CursorExecute;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Three defaults. SPID is added only when GetSQL runs.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventHandle());
			this.Add(new SQLEventIntegerData());
		}


		#endregion
	}
}
