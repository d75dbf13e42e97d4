using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using Alravio.Util;
using Alravio.Debug;
using Alravio.Listener.Logger;
using Alravio.Listener.SQLEvents;
using Alravio.Listener.SQLEventClasses;
using Exception = System.Exception;

namespace Alravio.Listener
{
	/// <summary>
	/// One SQL Server to audit: its trace (EventManager) and the loggers that each captured event
	/// is handed to through DataColumnsEvent.
	/// </summary>
	[Serializable]
	public sealed class Listener
	{
		public enum ListenerState
		{
			Closed,
			Listening,
			Paused,
			Suspended,
			ShuttingDown,
			Active,
			Stopped,
			Tracing,
		}

		// The row that sp_trace_getdata sends before each event's columns
		private const int EVENT_BEGIN = 65526;

		private object alock = new object();
		private string _id = "";
		private string _serverName = "";
		private string _uid = "";
		private string _pwd = "";
		private bool _useSSPI = false;
		private string _externalAssembly = "";
		private ListenerState _state = ListenerState.Closed;
		private Loggers _loggers = null;
		private EventMgr _eventMgr = null;

		[NonSerialized]
		private SqlConnection _conn = null;
		[NonSerialized]
		private string _version = "";
		[NonSerialized]
		private Thread _reader = null;

		[field: NonSerialized]
		public event DataColumnsDelegate DataColumnsEvent;

		public Listener(string serverName, string uid, string pwd, bool useSSPI, string id)
		{
			_serverName = serverName;
			_uid = uid;
			_pwd = pwd;
			_useSSPI = useSSPI;
			_id = id;
			_loggers = new Loggers(this);
			_eventMgr = new EventMgr(-1);
		}

		public string ID { get { return _id; } set { _id = value; } }
		public string ServerName { get { return _serverName; } set { _serverName = value; } }
		public string UID { get { return _uid; } set { _uid = value; } }
		public string PWD { get { return _pwd; } set { _pwd = value; } }
		public bool UseSSPI { get { return _useSSPI; } set { _useSSPI = value; } }
		public string ExternalAssembly { get { return _externalAssembly; } set { _externalAssembly = value; } }
		public Loggers LoggerManager { get { return _loggers; } }
		public EventMgr EventManager { get { return _eventMgr; } }
		public ListenerState State { get { return _state; } }

		public bool IsConnected
		{
			get { return _conn != null && _conn.State != ConnectionState.Closed; }
		}

		/// <summary>
		/// The listener's own connections carry the application name that its trace leaves out.
		/// </summary>
		internal string ConnectionString
		{
			get
			{
				SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
				sb.DataSource = _serverName;
				if (_useSSPI)
					sb.IntegratedSecurity = true;
				else
				{
					sb.UserID = _uid;
					sb.Password = _pwd;
				}
				sb.ApplicationName = EventMgr.ApplicationNameWithPID;
				return sb.ConnectionString;
			}
		}

		// Value name of the trace under the "Running" key: server|trace id|listener ID; the value
		// is the trace's guid.
		private string RunningName(int traceId)
		{
			return _serverName + "|" + traceId.ToString() + "|" + _id;
		}

		/// <summary>
		/// Starts the trace and returns; a background thread reads its events until it ends.
		/// </summary>
		public void StartMonitoring()
		{
			lock (alock)
			{
				if (_state != ListenerState.Closed && _state != ListenerState.Tracing) return;
				SqlConnection conn = new SqlConnection(ConnectionString);
				conn.Open();
				SqlCommand cmd = new SqlCommand("select @@version", conn);
				_version = Convert.ToString(cmd.ExecuteScalar());
				// Throws when the server refuses the trace
				SqlDataReader reader = _eventMgr.RegisterAndStartTraceEvents(conn);
				_conn = conn;
				_state = ListenerState.Listening;
				Registry.StoreInRegistry(RunningName(_eventMgr.TraceId), _eventMgr.GUID, "Running");
				_reader = new Thread(ReadEvents);
				_reader.IsBackground = true;
				_reader.Start(reader);
			}
		}

		private void ReadEvents(object param)
		{
			SqlDataReader reader = (SqlDataReader)param;
			int eventId = -1;
			try
			{
				while (reader.Read())
				{
					int columnId = reader.GetInt32(0);
					byte[] data = reader.IsDBNull(2) ? new byte[0] : (byte[])reader[2];
					if (columnId == EVENT_BEGIN)
					{
						RaiseEvent(eventId);
						eventId = BitConverter.ToUInt16(data, 0);
						ClearColumns(eventId);
						// The event class column holds its id as text
						byte[] id = Encoding.Unicode.GetBytes(eventId.ToString());
						_eventMgr.Set(eventId, (int)DataColumn.EventClass, id.Length, id);
					}
					else if (eventId != -1 && columnId != (int)DataColumn.EventClass)
						_eventMgr.Set(eventId, columnId, reader.GetInt32(1), data);
				}
				RaiseEvent(eventId);
			}
			catch (Exception ex)
			{
				if (_state == ListenerState.Listening || _state == ListenerState.Paused)
					Log.LogError("Listener " + _id + " stopped reading its trace: " + ex.Message);
			}
			finally
			{
				reader.Close();
				lock (alock)
				{
					if (_conn != null) _conn.Close();
					if (_state != ListenerState.Tracing) _state = ListenerState.Closed;
				}
			}
		}

		private IEventClass GetEventClass(int eventId)
		{
			foreach (IEventClass ec in _eventMgr.EventClasses)
				if ((int)ec.EventClassID == eventId) return ec;
			return null;
		}

		private void ClearColumns(int eventId)
		{
			IEventClass ec = GetEventClass(eventId);
			if (ec != null)
				foreach (IDataColumn dc in ec.DataColumns)
					dc.SetData(-1, null);
		}

		/// <summary>
		/// Hands a whole event, with copies of its columns, to the loggers when its text passes the
		/// regular expressions; also while shutting down, so the event in hand at a stop is kept.
		/// </summary>
		private void RaiseEvent(int eventId)
		{
			IEventClass ec = GetEventClass(eventId);
			if (ec == null || (_state != ListenerState.Listening && _state != ListenerState.ShuttingDown)) return;
			List<IDataColumn> columns = new List<IDataColumn>();
			string textData = "";
			foreach (IDataColumn dc in ec.DataColumns)
			{
				if (dc.Length <= 0) continue;
				BaseSQLEvent copy = (BaseSQLEvent)SQLEvents.Factory.GetDataColumnFromID(dc.DataColumnID);
				copy.SetData(dc.Length, ((BaseSQLEvent)dc).RawData);
				columns.Add((IDataColumn)copy);
				if (dc.DataColumnID == DataColumn.TextData) textData = dc.Text;
			}
			if (_eventMgr.RegularExpressions != null && _eventMgr.RegularExpressions.Count > 0
				&& !_eventMgr.RegularExpressions.ShouldLogSQL(textData))
				return;
			EventInfo info = new EventInfo();
			info.EventClass = ec;
			info.EventObj = columns.ToArray();
			info.SQLServer = _serverName;
			info.Version = _version;
			DataColumnsDelegate handler = DataColumnsEvent;
			if (handler != null) handler(info);
		}

		public void Pause()
		{
			if (_state == ListenerState.Listening) _state = ListenerState.Paused;
		}

		public void Resume()
		{
			if (_state == ListenerState.Paused) _state = ListenerState.Listening;
		}

		/// <summary>
		/// Stops and deletes the trace; its stream then ends, and the reading thread hands on the
		/// event in hand and closes the connection before this returns. When the server cannot be
		/// reached the trace is left in the Tracing state, and its "Running" entry stays for
		/// RunawayTraces.
		/// </summary>
		public void StopMonitoring()
		{
			lock (alock)
			{
				if (_state == ListenerState.Closed) return;
				_state = ListenerState.ShuttingDown;
			}
			SqlConnection conn = new SqlConnection(ConnectionString);
			try
			{
				conn.Open();
				_eventMgr.StopRunningTrace(conn);
				Registry.DeleteValue(RunningName(_eventMgr.TraceId), "Running");
				if (_reader != null) _reader.Join();
				_state = ListenerState.Closed;
			}
			catch (Exception ex)
			{
				Log.Trace(ex.Message);
				_state = ListenerState.Tracing;
			}
		}

		/// <summary>
		/// Stops and deletes a trace of this listener's server when its filters still hold guid,
		/// and removes its "Running" entry.
		/// </summary>
		public void KillTrace(int traceId, string guid)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			{
				conn.Open();
				_eventMgr.StopRunningTrace(conn, traceId, guid);
			}
			Registry.DeleteValue(RunningName(traceId), "Running");
		}
	}
}
