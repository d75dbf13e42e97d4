using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the LockEscalation Event Class
	/// </summary>
	[Serializable]
    public class LockEscalation : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public LockEscalation(bool loadAllDataColumns)
		{
			// Without loadAllDataColumns, GetSQL still emits EventClass and SPID for this event
			// id.
			_eventClassId = EventClass.LockEscalation;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Four defaults. GetSQL appends SPID, so five commands are generated.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventMode());
			this.Add(new SQLEventObjectID());
			this.Add(new SQLEventIndexID());
		}

		#endregion

	}
}
