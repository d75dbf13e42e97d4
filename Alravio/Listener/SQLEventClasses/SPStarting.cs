/*
 * Describes the SPStarting event class by id and optionally loads six columns: EventClass,
 * NestLevel, ObjectID, ObjectName, ObjectType and TextData, in that order.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class SPStarting: SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// With false, only the empty list is made.
		/// </summary>
		public SPStarting( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.SPStarting;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventNestLevel() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventObjectName() );
			Add( new SQLEventObjectType() );
			Add( new SQLEventTextData() );
		}
	}
}
