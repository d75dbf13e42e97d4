using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the SQLTransaction Event Class
	/// </summary>
	[Serializable]
    public class SQLTransaction : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public SQLTransaction(bool loadAllDataColumns)
		{
			// Without loadAllDataColumns the list starts empty until columns are added by the
			// caller or by GetSQL.
			_eventClassId = EventClass.SQLTransaction;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}


		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Seven distinct ids, so the list holds seven columns. GetSQL then appends SPID as an
			// eighth.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventEventSubClass());
			this.Add(new SQLEventDuration());
			this.Add(new SQLEventEndTime());
			this.Add(new SQLEventTransactionID());
			this.Add(new SQLEventTextData());
			this.Add(new SQLEventObjectName());
		}

		#endregion

	}
}
