using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Enables access to the SPRecompile Event Class
	/// </summary>
	[Serializable]
    public class SPRecompile : SQLEventClassBase, IEventClass
	{
		#region Properties
        #endregion

		#region Public Methods and Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public SPRecompile(bool loadAllDataColumns)
		{
			// Sets the id and an empty list before the optional default load, because Add needs
			// the list.
			_eventClassId = EventClass.SPRecompile;
			_dataColumns = new List<IDataColumn>();

			if (loadAllDataColumns)
				LoadDefaultDataColumns();
		}

		/// <summary>
		/// Loads the default data columns
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			// Five defaults. GetSQL adds SPID afterwards, so six trace commands are built.
			this.Add(new SQLEventEventClass());
			this.Add(new SQLEventNestLevel());
			this.Add(new SQLEventObjectID());
			this.Add(new SQLEventObjectName());
			this.Add(new SQLEventTextData());
		}

		#endregion

	}
}
