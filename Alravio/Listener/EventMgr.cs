using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Alravio.Debug;
using Alravio.Listener.SQLEvents;
using Alravio.Listener.SQLEventClasses;
using Exception = System.Exception;

namespace Alravio.Listener
{
	/// <summary>
	/// Event and filter manager
	/// </summary>
	[Serializable()]
    public sealed class EventMgr
	{
		/// <summary>
		/// Guards the template fields and trace id; some members lock on this instead, so the two
		/// locks do not exclude each other.
		/// </summary>
		private object alock = new object();
		// Trace ID from SQL
		private int _traceId = -1;
		internal int TraceId { set { _traceId = value; } get { return _traceId; } }
		// Guid identifying this trace
		private string _guid = Guid.NewGuid().ToString();
		// Reg Ex used to filter out data
		private FilterRegEx _regEx = null;
		// Exclude current application
		private bool _excludeCurrentApp = true;
		// Exclude System processes
		private bool _excludeSystemId = false;
		// SQL profiling filters
		private List<Filter> _filters = null;
		// Event classes we want to monitor
		private List<IEventClass> _eventClass = null;

        
        /// <summary>
        /// Constructor for loading a event manager with a template
        /// </summary>
		internal EventMgr(int traceId, EventMgrStore template)
		{
			// The trace id passed here is replaced by the one SQL Server returns once
			// RegisterAndStartTraceEvents runs.
			LoadEventMgr(traceId, template);
		}

        /// <summary>
        /// Constructor for loading a blank event manager
        /// </summary>
        internal EventMgr(int traceId)
        {
            LoadEventMgr(traceId, null);
        }

		private void LoadEventMgr(int traceId, EventMgrStore template)
		{
			// A template shares its lists and regex object by reference, so edits through either
			// manager show in both.
			if (template != null)
			{
				lock (alock)
				{
					this._eventClass = template._eventClass;
					this._filters = template._filters;
					this._excludeCurrentApp = template._excludeCurrentApp;
					this._excludeSystemId = template._excludeSystemId;
					this._regEx = template._regEx;
				}
			}
			else
			{
				lock (alock)
				{
					// List of event classes we want to monitor
					_eventClass = new List<IEventClass>();
					// List of filters 
					_filters = new List<Filter>();
					// Filter current application
					_excludeCurrentApp = true;
					// Exclude System Ids
					_excludeSystemId = false;
					_regEx = new FilterRegEx();
				}
			}
			lock (alock)
			{
				_traceId = traceId;
			}
		}
		/// <summary>
		/// The returned store holds the same list and regex instances as this manager, not copies.
		/// </summary>
		public EventMgrStore Template
		{
			get
			{
				lock (alock)
				{
					EventMgrStore emTemplate = new EventMgrStore();
					emTemplate._eventClass = this._eventClass;
					emTemplate._excludeCurrentApp = this._excludeCurrentApp;
					emTemplate._excludeSystemId = this._excludeSystemId;
					emTemplate._filters = this._filters;
					emTemplate._regEx = this._regEx;
					return emTemplate;
				}
			}
			set
			{
				lock (alock)
				{
					_eventClass = value._eventClass;
					_filters = value._filters;
					_excludeSystemId = value._excludeSystemId;
					_excludeCurrentApp = value._excludeCurrentApp;
					_regEx = value._regEx;
				}
			}
		}
		// Get number of data colunms from SQL profiler
		public int DataColumnCount
		{
			get
			{
				// Columns are counted once by name, so a column used by several event classes adds
				// one; two classes each with EventClass and TextData give 2.
				lock (this)
				{
					ArrayList dataColumns = new ArrayList();
					foreach (IEventClass eClass in _eventClass)
						foreach (IDataColumn dc in eClass.DataColumns)
						{
							if (!dataColumns.Contains(dc.Name)) dataColumns.Add(dc.Name);
						}
					return dataColumns.Count;
				}
			}

		}
		// Get a list of event classes
		public List<IEventClass> EventClasses { get { return _eventClass; } set { _eventClass = value; } }

		// Get reg ex options
		public FilterRegEx RegularExpressions { get { return _regEx; } set { _regEx = value; } }
		// Get a list of filters (criteria used by SQL profiler to monitor SQL).
		public List<Filter> Filters { get { return _filters; } set { _filters = value; } }

		// <summary>
		//	Adds the desired event classes defined in the EventClass.cs file to the 
		//	the SQL profiler RegisterAndStartTraceEvents() method
		//  If loadAllDataColumns is true it loads all the data columns giving the 
		//	user all available information in SQL profiler
		// </summary>
		public void AddRange(EventClass[] eventClass, bool loadAllDataColumns)
		{
			foreach (EventClass eClass in eventClass)
			{
				Add(eClass, loadAllDataColumns);
			}
		}
		/// <summary>
		///	Adds the desired event class defined in the EventClass.cs file to the 
		///	the SQL profiler RegisterAndStartTraceEvents() method
		///  If loadAllDataColumns is true it loads all the data columns giving the 
		///	user all available information in SQL profiler
		/// </summary>
		public IEventClass Add(EventClass eventClass, bool loadAllDataColumns)
		{
			lock (this)
			{
				IEventClass iEventClass = SQLEventClasses.Factory.GetEventClassFromID(eventClass, loadAllDataColumns);
				if (iEventClass != null) _eventClass.Add(iEventClass);
				return iEventClass;
			}
		}
		/// <summary>
		///	Returns true or false if a particular EventClass exists in the 
		///	list of event classes
		/// </summary>
		public bool Exists(EventClass eClass)
		{
			// Takes no lock and walks the list directly, so an Add on another thread during the
			// loop makes the enumerator throw.
			foreach (IEventClass eventClass in _eventClass)
				if (eventClass.EventClassID == eClass) return true;
			return false;
		}

		/// <summary>
		///	Sets a data column 
		/// </summary>
		internal bool Set(int eventId, int dataColumnId, int length, byte[] data)
		{
			// Returns false when the event id or column id is not registered; the data is dropped
			// in that case.
			lock (this)
			{
				lock (_eventClass)
				{
					foreach (IEventClass eventClass in _eventClass)
						if (((int)eventClass.EventClassID).Equals(eventId))
						{
							foreach (IDataColumn dataColumn in eventClass.DataColumns)
								if (((int)dataColumn.DataColumnID).Equals(dataColumnId))
								{
									lock (alock)
									{
										dataColumn.SetData(length, data);
									}
									return true;
								}
						}
				}
				return false;
			}
		}
		/// <summary>
		///	Gets a data column 
		/// </summary>
		internal IDataColumn Get(int eventId, int dataColumnId)
		{
			lock (this)
			{
				lock (_eventClass)
				{
					foreach (IEventClass eventClass in _eventClass)
						if (((int)eventClass.EventClassID) == (eventId))
						{
							lock (eventClass.DataColumns)
							{
								foreach (IDataColumn dataColumn in eventClass.DataColumns)
									if (((int)dataColumn.DataColumnID) == (dataColumnId))
										return dataColumn;
							}
						}
				}
				return null;
			}
		}

		public bool ExcludeCurrentApplicationName
		{
			set { _excludeCurrentApp = value; }
			get { return _excludeCurrentApp; }
		}
		public bool ExcludeSystemIDs
		{
			set { _excludeSystemId = value; }
			get { return _excludeSystemId; }
		}

		internal static String ApplicationName
		{
			get { return "SQLXPressMonitor"; }
		}
		internal static String ApplicationNameWithPID
		{
			// The suffix is the current thread's hash code, not the process id, so it differs
			// between threads.
			get { return ApplicationName + " - " + System.Threading.Thread.CurrentThread.GetHashCode(); }
		}
		// Executes the trace events.  
		// Registers the event classes that we want to know about
		// Registers filters to those events as well.
		// After executing it returns a SQLDataReader that can then be enumerated 
		// as to getting events
		internal SqlDataReader RegisterAndStartTraceEvents(SqlConnection conn)
		{
			// Trace option 1 asks the server to keep the data in a rowset for sp_trace_getdata;
			// the new trace id comes back as the single selected value.
			string sql = "declare @P1 int\r\nexec sp_trace_create @P1 output, 1, NULL, NULL, NULL\r\nselect @P1";
			// This preamble declares @on and the typed filter variables used by the SQL that each
			// event class and filter appends, and goes before every batch.
			string preamble = "declare @on bit ";
			preamble += "SET @on = 1 ";
			preamble += " declare @valFilter bigint ";
			preamble += " declare @intFilter int ";
			preamble += " declare @dteFilter datetime ";

			SqlCommand srvCommand = new SqlCommand();
			srvCommand.Connection = conn;
			srvCommand.CommandText = sql;
			srvCommand.CommandType = CommandType.Text;
			SqlDataReader reader = srvCommand.ExecuteReader();
			reader.Read();
			// Overwrites the id given to the constructor; StopRunningTrace(conn) relies on this
			// value.
			_traceId = (int)reader[0];
			reader.Close();
			try
			{
				foreach (IEventClass eClass in _eventClass)
				{
					sql = preamble;
					sql += eClass.GetSQL(_traceId);
					srvCommand.CommandText = sql;
					reader = srvCommand.ExecuteReader();
					reader.Close();
				}

				// The counter suffix keeps keys unique, so two filters with the same column and
				// operator do not collide in the dictionary.
				int counter = 0;
				// Sorting by column name then operator name puts filters on the same column next
				// to each other, which the OR/AND choice below depends on.
				SortedDictionary<string, Filter> filterList = new SortedDictionary<string, Filter>();

				if (_excludeSystemId)
				{
					// Object ids below 100 are left out of the trace when system ids are excluded.
					Filter filter = new Filter("100", DataColumn.ObjectID, FilterOperators.GreaterThanOrEqual);
					filterList.Add(Enum.GetName(typeof(DataColumn), filter.DataColumn) +
						Enum.GetName(typeof(FilterOperators), filter.FilterOp) + counter.ToString(), filter);
					counter++;
				}
				if (_excludeCurrentApp)
				{
					// Drops events from this tool's own connections, whose application name starts
					// with ApplicationName.
					Filter filter = new Filter(EventMgr.ApplicationName + "%", DataColumn.ApplicationName, FilterOperators.NotLike);
					filterList.Add(Enum.GetName(typeof(DataColumn), filter.DataColumn) +
						Enum.GetName(typeof(FilterOperators), filter.FilterOp) + counter.ToString(), filter);
					counter++;
				}
				// Always added; StopRunningTrace later finds this trace by looking up this guid
				// among its filters on column 37.
				Filter guidFilter = new Filter(_guid, DataColumn.OwnerName, FilterOperators.NotLike);
				filterList.Add(Enum.GetName(typeof(DataColumn), guidFilter.DataColumn) +
					Enum.GetName(typeof(FilterOperators), guidFilter.FilterOp) + counter.ToString(), guidFilter);
				counter++;

				foreach (Filter filter in _filters)
				{
					filterList.Add(Enum.GetName(typeof(DataColumn), filter.DataColumn) +
						Enum.GetName(typeof(FilterOperators), filter.FilterOp) + counter.ToString(), filter);
					counter++;
				}
				DataColumn lastDataColumn = DataColumn.Undefined;
				FilterOperators lastFilterOp = FilterOperators.Equal;

				foreach (Filter filter in filterList.Values)
				{
					sql = preamble;
					bool keepOr = true;
					// A repeated Equal or Like on the same column as the previous filter is sent
					// with keepOr false; the filter's own SQL decides what that means.
					if (lastDataColumn == filter.DataColumn && (filter.FilterOp == FilterOperators.Equal
						|| filter.FilterOp == FilterOperators.Like) && lastFilterOp == filter.FilterOp)
						keepOr = false;
					sql += filter.GetSQL(_traceId, lastDataColumn, keepOr);
					srvCommand.CommandText = sql;
					reader = srvCommand.ExecuteReader();
					reader.Close();
					lastDataColumn = filter.DataColumn;
					lastFilterOp = filter.FilterOp;
				}

				// Status 1 starts the trace; it must follow all event and filter setup.
				sql = "exec sp_trace_setstatus " + _traceId.ToString() + ", 1 ";
				srvCommand.CommandText = sql;
				reader = srvCommand.ExecuteReader();
				reader.Close();
				sql = "exec sp_trace_getdata " + _traceId.ToString() + ", 0 ";
				srvCommand.CommandText = sql;
				// A timeout of 0 means no limit, since sp_trace_getdata keeps returning rows for
				// as long as the trace runs.
				srvCommand.CommandTimeout = 0;
				reader = srvCommand.ExecuteReader();
			}
			catch 
			{
				// On any failure the trace is stopped and deleted, and the caller gets the error.
				StopRunningTrace(conn);
				throw;
			}
			return reader;
		}
		public string GUID
		{
			get { return _guid; }
		}
		internal void StopRunningTrace(SqlConnection conn, int traceId, string guid)
		{
			try
			{
				// Status 0 stops the trace and status 2 then closes and deletes its definition, so
				// the order matters.
				string sql = "exec sp_trace_setstatus " + traceId.ToString() + ", 0 ";
				sql += "exec sp_trace_setstatus " + traceId.ToString() + ", 2";
				string sql2 = "select value from ::fn_trace_getfilterinfo(" + traceId.ToString() + ") "
					+ "WHERE value = @guid and ColumnID = 37";
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = conn;
				sqlCommand.CommandText = sql2;
				sqlCommand.CommandType = CommandType.Text;
				sqlCommand.Parameters.AddWithValue("@guid", guid ?? "");
				// Reopens the connection so the stop commands do not run on a connection still
				// held by the open getdata reader.
				if (conn.State == ConnectionState.Open) conn.Close();
				conn.Open();
				Object result = null;
				// With an empty guid the trace id alone is used; otherwise the trace is stopped
				// only if its filter still holds this guid.
				if (guid != "")
				{
					result = sqlCommand.ExecuteScalar();
				}
				if (guid == "" || (result != null && ((string)result) == guid))
				{
					sqlCommand.CommandText = sql;
					sqlCommand.ExecuteNonQuery();
				}
				conn.Close();
			}
			catch (Exception ex)
			{
				// Errors are only logged, so a caller cannot tell whether the trace was removed.
				Log.Trace(ex.Message);
			}
		}
		internal void StopRunningTrace(SqlConnection conn)
		{
			// Stops by id without the guid check.
			StopRunningTrace(conn, _traceId, "");
		}
	}
}
