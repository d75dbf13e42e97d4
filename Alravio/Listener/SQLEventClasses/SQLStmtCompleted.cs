/*
 * Describes the SQLStmtCompleted event class by id; its ten default columns, the largest set here,
 * cover timing, reads, writes, CPU, integer data, object, nesting and text.
 */
using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	[Serializable()]
	public class SQLStmtCompleted: SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Passing false skips all ten defaults.
		/// </summary>
		public SQLStmtCompleted( bool loadAllDataColumns )
		{
			_eventClassId = EventClass.SQLStmtCompleted;
			_dataColumns = new List<IDataColumn>();
			if ( loadAllDataColumns )
				LoadDefaultDataColumns();

		}
		/// <summary>
		/// TextData is added last, after NestLevel.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add( new SQLEventEventClass() );
			Add( new SQLEventDuration() );
			Add( new SQLEventEndTime() );
			Add( new SQLEventReads() );
			Add( new SQLEventWrites() );
			Add( new SQLEventCPU() );
			Add( new SQLEventIntegerData() );
			Add( new SQLEventObjectID() );
			Add( new SQLEventNestLevel() );
			Add( new SQLEventTextData() );
		}
	}
}
