/*
 * Describes the hash warning event class by id; its constructor can preload four columns, and
 * false leaves the list empty.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class HashWarning: SQLEventClassBase, IEventClass
	{
		public HashWarning( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.HashWarning;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		/// <summary>
		/// Order: EventClass, EventSubClass, IntegerData, ObjectID.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventEventSubClass() );
			Add( new SQLEventIntegerData() );
			Add( new SQLEventObjectID() );
		}
	}
}
