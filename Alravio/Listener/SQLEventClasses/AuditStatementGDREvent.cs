/*
 * Describes the GDR statement audit event class, set by id, whose default set of seven columns
 * adds Permissions to the six used by the backup and restore class.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class AuditStatementGDREvent: SQLEventClassBase, IEventClass
	{
		public AuditStatementGDREvent( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.AuditStatementGDREvent;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		/// <summary>
		/// Permissions comes just before TextData.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventSuccess() );
			Add( new SQLEventEventSubClass() );
			Add( new SQLEventDatabaseName() );
			Add( new SQLEventDBUserName() );
			Add( new SQLEventPermissions() );
			Add( new SQLEventTextData() );
		}
	}
}
