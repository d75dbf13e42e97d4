/*
 * Describes one trace event class: it tags itself with its EventClass id and can preload the six
 * data columns it reports.
 */
using System;
using Alravio.Listener.SQLEvents;


namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class AuditAddLogintoServerRoleEvent: SQLEventClassBase, IEventClass
	{
		public AuditAddLogintoServerRoleEvent( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.AuditAddLogintoServerRoleEvent;
			_dataColumns = new System.Collections.Generic.List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();
		}
		/// <summary>
		/// Appends the columns in this order, from EventClass to RoleName.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventSuccess() );
			Add( new SQLEventEventSubClass() );
			Add( new SQLEventTargetLoginSID() );
			Add( new SQLEventTargetLoginName() );
			Add( new SQLEventRoleName() );
		}
	}
}
