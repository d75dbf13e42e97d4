using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the AuditAddLoginEvent Event Class
	/// </summary>
	[Serializable]
    public class AuditAddLoginEvent : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AuditAddLoginEvent(bool loadAllDataColumns)
		{
			// The column list must exist before the optional default load, because Add iterates
			// it.
			_eventClassId = EventClass.AuditAddLoginEvent;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Add replaces by column id, so reloading these defaults keeps one entry for each
			// column.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventSuccess());
			this.Add(new SQLEventEventSubClass());
			this.Add(new SQLEventTargetLoginSID());
			this.Add(new SQLEventTargetLoginName());
		}

		#endregion

	}
}
