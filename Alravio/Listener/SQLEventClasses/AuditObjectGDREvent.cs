/*
 * Sets up the AuditObjectGDREvent trace event class with ten default columns. GetSQL emits their
 * commands in the order they are added here, then appends SPID, because none of the ten is an SPID
 * column.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the AuditObjectGDREvent Event Class
	/// </summary>
	[Serializable]
    public class AuditObjectGDREvent : SQLEventClassBase, IEventClass
	{

		#region Properties
		#endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AuditObjectGDREvent(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AuditObjectGDREvent;
			_dataColumns = new List<IDataColumn>();

			// When false, the list stays empty until columns are added, so GetSQL would then send
			// only EventClass and SPID.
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
			this.Add(new SQLEventDBUserName());
			this.Add(new SQLEventDatabaseName());
			this.Add(new SQLEventOwnerName());
			this.Add(new SQLEventObjectName());
			this.Add(new SQLEventPermissions());
			this.Add(new SQLEventColumnPermissions());
			this.Add(new SQLEventTextData());
		}
		#endregion
	}
}
