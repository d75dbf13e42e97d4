/*
 * Describes the DBCC audit event class; its six default columns match the backup and restore class
 * one for one, in the same order.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class AuditDBCCEvent: SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// False leaves the column list empty for the caller to fill.
		/// </summary>
		public AuditDBCCEvent( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.AuditDBCCEvent;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventSuccess() );
			Add( new SQLEventEventSubClass() );
			Add( new SQLEventDatabaseName() );
			Add( new SQLEventDBUserName() );
			Add( new SQLEventTextData() );
		}
	}
}
