/*
 * Builds the LockDeadlock event class with eight default columns, kept in the base list that
 * GetSQL, Get and Exists read.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the LockDeadlock Event Class
	/// </summary>
	[Serializable]
    public class LockDeadlock : SQLEventClassBase,  IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public LockDeadlock(bool loadAllDataColumns)
		{
			// This id also gives the base Name property its text through Enum.GetName.
			_eventClassId = EventClass.LockDeadlock;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}


		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Each Add replaces any column with the same id in place, so calling this twice still
			// leaves eight entries.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventMode());
			this.Add(new SQLEventBinaryData());
			this.Add(new SQLEventEndTime());
			this.Add(new SQLEventIntegerData());
			this.Add(new SQLEventObjectID());
			this.Add(new SQLEventDuration());
			this.Add(new SQLEventIndexID());
		}

		#endregion

	}
}
