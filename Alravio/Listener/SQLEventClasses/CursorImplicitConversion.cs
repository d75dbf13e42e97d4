/*
 * Describes the cursor implicit conversion event class: the constructor sets its id, makes an
 * empty column list and, if asked, loads four default columns.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class CursorImplicitConversion: SQLEventClassBase, IEventClass
	{
		public CursorImplicitConversion( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.CursorImplicitConversion;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		/// <summary>
		/// Order: EventClass, Handle, IntegerData, BinaryData.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventHandle() );
			Add( new SQLEventIntegerData() );
			Add( new SQLEventBinaryData() );
		}
	}
}
