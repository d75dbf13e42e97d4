/*
 * Describes the DTC transaction event class with its id and, when the constructor gets true, nine
 * default columns covering subclass, timing, reads, writes, CPU, and integer and binary data.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class DTCTransaction: SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// False yields an empty column list.
		/// </summary>
		public DTCTransaction( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.DTCTransaction;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();
		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventEventSubClass() );
			Add( new SQLEventDuration() );
			Add( new SQLEventEndTime() );
			Add( new SQLEventReads() );
			Add( new SQLEventWrites() );
			Add( new SQLEventCPU() );
			Add( new SQLEventIntegerData() );
			Add( new SQLEventBinaryData() );
		}
	}
}
