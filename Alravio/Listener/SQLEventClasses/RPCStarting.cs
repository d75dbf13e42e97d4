using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the RPCStarting Event Class
	/// </summary>
	[Serializable]
    public class RPCStarting : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public RPCStarting(bool loadAllDataColumns)
		{
			// Passing false leaves only what GetSQL adds, which is EventClass and SPID.
			_eventClassId = EventClass.RPCStarting;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}


		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Two defaults. GetSQL adds SPID, so the trace setup string holds three commands.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventTextData());
		}
		#endregion

	}
}
