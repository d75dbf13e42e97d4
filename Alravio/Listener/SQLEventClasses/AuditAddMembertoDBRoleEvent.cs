/*
 * Describes one trace event class as an id plus an ordered list of data columns; the base GetSQL
 * turns that list into one trace command per column, in list order.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the AuditAddMembertoDBRoleEvent Event Class
	/// </summary>
	[Serializable]
    public class AuditAddMembertoDBRoleEvent : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AuditAddMembertoDBRoleEvent(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AuditAddMembertoDBRoleEvent;
			// The list must exist before LoadDefaultDataColumns runs, because the base Add walks
			// it to look for a column with a matching id.
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventSuccess());
			this.Add(new SQLEventEventSubClass());
			this.Add(new SQLEventDatabaseName());
			this.Add(new SQLEventDBUserName());
			this.Add(new SQLEventTargetLoginSID());
			this.Add(new SQLEventTargetLoginName());
			this.Add(new SQLEventTargetUserName());
		}

		#endregion

	}
}
