/*
 * Describes the object created event class by id, with five optional default columns giving the
 * object's type, name, object id and index id after EventClass.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class ObjectCreated: SQLEventClassBase, IEventClass
	{
		public ObjectCreated( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.ObjectCreated;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventObjectType() );
			Add( new SQLEventObjectName() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventIndexID() );
		}
	}
}
