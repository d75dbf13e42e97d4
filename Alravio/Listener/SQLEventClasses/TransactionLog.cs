/*
 * Defines the TransactionLog event class. The constructor fixes its id and an empty column list,
 * and can fill that list with eleven defaults, whose order the base GetSQL keeps when it writes
 * trace commands.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the TransactionLog Event Class
	/// </summary>
	[Serializable]
    public class TransactionLog : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public TransactionLog(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.TransactionLog;
			_dataColumns = new List<IDataColumn>();

			// Passing true gives eleven columns. After GetSQL runs there are twelve, because that
			// call adds SPID to this same list.
			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventEventSubClass());
			this.Add(new SQLEventIntegerData());
			this.Add(new SQLEventBinaryData());
			this.Add(new SQLEventEndTime());
			this.Add(new SQLEventReads());
			this.Add(new SQLEventWrites());
			this.Add(new SQLEventCPU());
			this.Add(new SQLEventTransactionID());
			this.Add(new SQLEventObjectID());
			this.Add(new SQLEventIndexID());
		}

		#endregion

	}
}
