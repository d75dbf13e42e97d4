using System;
using System.Collections.Generic;

namespace Alravio.Listener.SQLEventClasses
{
	#region SQLBatchStarting
	[Serializable()]
	public class SQLBatchStarting : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// When loadAllDataColumns is false the column list starts empty and columns are added by
		/// the caller.
		/// </summary>
		public SQLBatchStarting(bool loadAllDataColumns)
		{
			this._eventClassId = EventClass.SQLBatchStarting;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Registers the default columns for this event: the event class and the batch text.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventTextData());
		}
	}
	#endregion
	#region SPCompleted
	[Serializable()]
	public class SPCompleted : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public SPCompleted(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.SPCompleted;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		/// <summary>
		/// Covers timing, nesting, the object's identity and the statement text of the completed
		/// procedure.
		/// </summary>
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventDuration());
			Add(new SQLEvents.SQLEventEndTime());
			Add(new SQLEvents.SQLEventNestLevel());
			Add(new SQLEvents.SQLEventObjectID());
			Add(new SQLEvents.SQLEventObjectName());
			Add(new SQLEvents.SQLEventObjectType());
			Add(new SQLEvents.SQLEventTextData());
		}
	}
	#endregion
	#region ScanStarted
	[Serializable()]
	public class ScanStarted : SQLEventClassBase, IEventClass
	{
		public ScanStarted(bool loadAllDataColumns)
		{
			// Starts with an empty column list unless loadAllDataColumns is set.
			_eventClassId = EventClass.ScanStarted;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		public void LoadDefaultDataColumns()
		{
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventMode());
			Add(new SQLEvents.SQLEventObjectID());
			Add(new SQLEvents.SQLEventIndexID());
			Add(new SQLEvents.SQLEventTransactionID());
		}
	}
	#endregion
	#region DegreeOfParallelism3
	[Serializable()]
	public class DegreeOfParallelism3 : SQLEventClassBase, IEventClass
	{
		/// <summary>
		/// Starts with an empty column list unless loadAllDataColumns is set.
		/// </summary>
		public DegreeOfParallelism3(bool loadAllDataColumns)
		{
			_eventClassId = EventClass.DegreeofParallelism3;
			_dataColumns = new List<SQLEvents.IDataColumn>();
			if (loadAllDataColumns) LoadDefaultDataColumns();
		}
		public void LoadDefaultDataColumns()
		{
			// The same four columns as DegreeOfParallelism2.
			Add(new SQLEvents.SQLEventEventClass());
			Add(new SQLEvents.SQLEventEventSubClass());
			Add(new SQLEvents.SQLEventBinaryData());
			Add(new SQLEvents.SQLEventIntegerData());
		}
	}
	#endregion

}
