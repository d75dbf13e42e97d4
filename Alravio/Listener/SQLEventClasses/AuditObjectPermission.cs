using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the AuditObjectPermission Event Class
	/// </summary>
	[Serializable]
    public class AuditObjectPermission : SQLEventClassBase, IEventClass
	{
		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AuditObjectPermission(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AuditObjectPermission;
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
			this.Add(new SQLEventObjectName());
			this.Add(new SQLEventPermissions());
		}

		#endregion

	}
}
