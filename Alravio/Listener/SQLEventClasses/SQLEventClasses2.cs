using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region SPCacheRemove
	[Serializable()]
	public class SPCacheRemove : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public SPCacheRemove(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.SPCacheRemove;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers the object id, name and text for the removed entry.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventObjectID());
			Add(new SQLEvents.SQLEventObjectName());
			Add(new SQLEvents.SQLEventTextData());
		}
	}
	#endregion
	#region ExecPreparedSQL
	[Serializable()]
	public class ExecPreparedSQL : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public ExecPreparedSQL(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.ExecPreparedSQL;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers only the event class and the handle.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventHandle());
		}
	}
	#endregion
	#region DegreeOfParallelism2
	[Serializable()]
	public class DegreeOfParallelism2 : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public DegreeOfParallelism2(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.DegreeofParallelism2;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// The same four columns as DegreeOfParallelism3.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventEventSubClass());
			Add(new SQLEvents.SQLEventBinaryData());
			Add(new SQLEvents.SQLEventIntegerData());
		}
	}
	#endregion
	#region CursorRecompile
	[Serializable()]
	public class CursorRecompile : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public CursorRecompile(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.CursorRecompile;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// The same columns as ExecPreparedSQL: the event class and the handle.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventHandle());
		}
	}
	#endregion
	#region AutoStats
	[Serializable()]
	public class AutoStats : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public AutoStats(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AutoStats;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();

		}
		/// <summary>
		/// Registers only the event class column.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
		}
	}
	#endregion
	#region AuditLogoutEvent
	[Serializable()]
	public class AuditLogoutEvent : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public AuditLogoutEvent(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AuditLogoutEvent;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers success, end time, duration, reads, writes and CPU for the session that logged
		/// out.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventSuccess());
			Add(new SQLEvents.SQLEventEndTime());
			Add(new SQLEvents.SQLEventDuration());
			Add(new SQLEvents.SQLEventReads());
			Add(new SQLEvents.SQLEventWrites());
			Add(new SQLEvents.SQLEventCPU());
		}
	}
	#endregion
	#region AuditLoginEvent
	[Serializable()]
	public class AuditLoginEvent : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public AuditLoginEvent(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.AuditLoginEvent;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers success, text and binary data for the login.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventSuccess());
			Add(new SQLEvents.SQLEventTextData());
			Add(new SQLEvents.SQLEventBinaryData());
		}
	}
	#endregion

}
