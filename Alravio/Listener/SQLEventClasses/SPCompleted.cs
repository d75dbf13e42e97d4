using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region SPCompleted
	[Serializable()]
	public class SPCompleted : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public SPCompleted(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.SPCompleted;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Covers timing, nesting, the object's identity and the statement text of the completed
		/// procedure.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventDuration());
			Add(new SQLEvents.SQLEventEndTime());
			Add(new SQLEvents.SQLEventNestLevel());
			Add(new SQLEvents.SQLEventObjectID());
			Add(new SQLEvents.SQLEventObjectName());
			Add(new SQLEvents.SQLEventObjectType());
			Add(new SQLEvents.SQLEventTextData());
		}
	}
	#endregion
}
