/*
 * Describes the exception event class by id, with four default columns: EventClass, Error,
 * Severity and State.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Inside this namespace the bare name Exception means this class, not System.Exception.
	/// </summary>
	[Serializable()]
	public class Exception: SQLEventClassBase, IEventClass
	{
		public Exception( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.Exception;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventError() );
			Add( new SQLEventSeverity() );
			Add( new SQLEventState() );
		}
	}
}
