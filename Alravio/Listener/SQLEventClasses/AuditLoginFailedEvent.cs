using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the AuditLoginFailedEvent Event Class
	/// </summary>
	[Serializable]
    public class AuditLoginFailedEvent : SQLEventClassBase, IEventClass
	{
		#region Properties

		#endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AuditLoginFailedEvent(bool loadAllDataColumns)
		{
			// The list must be created here, since the base class leaves _dataColumns null.
			_eventClassId = EventClass.AuditLoginFailedEvent;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Only two columns are defaulted. GetSQL adds SPID, giving three commands in all.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventSuccess());
		}

		#endregion

	}
}
