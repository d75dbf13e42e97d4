/*
 * Describes the RPC completed event class by id and, on request, seven default columns: timing,
 * reads, CPU, writes and TextData after EventClass.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class RPCCompleted: SQLEventClassBase, IEventClass
	{
		public RPCCompleted( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.RPCCompleted;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			// EndTime precedes Duration here, unlike in SQLStmtCompleted.
			Add( new SQLEventEndTime() );
			Add( new SQLEventDuration() );
			Add( new SQLEventReads() );
			Add( new SQLEventCPU() );
			Add( new SQLEventWrites() );
			Add( new SQLEventTextData() );
		}
	}
}
