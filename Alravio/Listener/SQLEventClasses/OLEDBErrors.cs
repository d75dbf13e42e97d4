using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the OLEDBErrors Event Class
	/// </summary>
	[Serializable]
    public class OLEDBErrors : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public OLEDBErrors(bool loadAllDataColumns)
		{
			// Without defaults the list is empty until GetSQL adds EventClass and SPID.
			_eventClassId = EventClass.OLEDBErrors;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}


		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// EventClass is added here as well, so GetSQL finds it through Exists and does not add
			// it again.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventTextData());
		}


		#endregion

	}
}
