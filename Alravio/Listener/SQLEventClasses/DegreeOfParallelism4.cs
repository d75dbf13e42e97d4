/*
 * Describes the degree-of-parallelism event. It sets the event class ID and, when asked, loads
 * four default columns: event class, subclass, binary data and integer data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable]
	public class DegreeOfParallelism4 : SQLEventClassBase, IEventClass
	{

		public DegreeOfParallelism4(bool loadAllDataColumns)
		{
			//Event info (required)
			_eventClassId = EventClass.DegreeofParallelism4;
			_dataColumns = new List<IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}

		public void LoadDefaultDataColumns()
		{	
			Add(new SQLEventEventClass());
			Add(new SQLEventEventSubClass());
			Add(new SQLEventBinaryData());
			Add(new SQLEventIntegerData());
		}
	}
}
