using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region SPCacheRemove
	[Serializable()]
	public class SPCacheRemove : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public SPCacheRemove(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.SPCacheRemove;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers the object id, name and text for the removed entry.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventObjectID());
			Add(new SQLEvents.SQLEventObjectName());
			Add(new SQLEvents.SQLEventTextData());
		}
	}
	#endregion
}
