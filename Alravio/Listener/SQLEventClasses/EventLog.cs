/*
 * Describes the error-log event. When the constructor is passed true, it loads five columns in
 * order: event class, binary data, error, severity and text data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable]
	public class EventLog: SQLEventClassBase, IEventClass
	{

		public EventLog(bool loadAllDataColumns)
		{
			//Event info (required)
			_eventClassId = EventClass.EventLog;
			_dataColumns = new List<IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}

		public void LoadDefaultDataColumns()
		{	
			Add(new SQLEventEventClass());
			Add(new SQLEventBinaryData());
			Add(new SQLEventError());
			Add(new SQLEventSeverity());
			Add(new SQLEventTextData());
		}
	}
}
