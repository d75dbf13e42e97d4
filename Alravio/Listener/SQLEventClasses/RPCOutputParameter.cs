/*
 * Describes the RPC output parameter event class by id; true loads three columns, EventClass,
 * ObjectName and TextData, in that order, and false loads none.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class RPCOutputParameter: SQLEventClassBase, IEventClass
	{
		public RPCOutputParameter( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.RPCOutputParameter;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventObjectName() );
			Add( new SQLEventTextData() );
		}
	}
}
