/*
 * Describes the cursor-prepare event class, whose default data columns are only the event class
 * and a handle column.
 */
using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses {
	[Serializable]
	public class CursorPrepare : SQLEventClassBase, IEventClass {
		public CursorPrepare(bool loadAllDataColumns) {
			_eventClassId = Alravio.Listener.EventClass.CursorPrepare;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			// Defaults load only when requested.
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}

		public void LoadDefaultDataColumns() {
			Add(new Alravio.Listener.SQLEvents.SQLEventEventClass());
			Add(new Alravio.Listener.SQLEvents.SQLEventHandle());
		}
	}

}
