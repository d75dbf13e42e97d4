// Stand-in for Microsoft SQL Server (not the real product): SQL Trace. Traces made with
// sp_trace_create collect the events this server raises from its own activity, filtered as
// sp_trace_setfilter says, as sp_trace_getdata rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    /// Trace column ids and how their values are sent.
    /// </summary>
    static class Cols
    {
        public const int TextData = 1, DatabaseID = 3, NTUserName = 6, HostName = 8, ClientProcessID = 9, ApplicationName = 10,
            LoginName = 11, SPID = 12, Duration = 13, StartTime = 14, EndTime = 15, Reads = 16, Writes = 17, CPU = 18,
            EventSubClass = 21, Success = 23, ServerName = 26, EventClass = 27, Error = 31, ObjectName = 34,
            DatabaseName = 35, DBUserName = 40, TargetLoginName = 42;

        static readonly HashSet<int> BigInts = new HashSet<int> { 4, 13, 16, 17, 19, 48, 50, 51, 52, 53, 56 };

        public static byte[] Encode(int column, object v)
        {
            if (v is DateTime)
            {
                DateTime d = (DateTime)v;
                short[] st = { (short)d.Year, (short)d.Month, (short)d.DayOfWeek, (short)d.Day, (short)d.Hour, (short)d.Minute, (short)d.Second, (short)d.Millisecond };
                byte[] b = new byte[16];
                for (int i = 0; i < 8; i++) BitConverter.GetBytes(st[i]).CopyTo(b, i * 2);
                return b;
            }
            if (v is string) return Encoding.Unicode.GetBytes((string)v);
            if (v is byte[]) return (byte[])v;
            if (BigInts.Contains(column)) return BitConverter.GetBytes(Convert.ToInt64(v));
            return BitConverter.GetBytes(Convert.ToInt32(v));
        }
    }

    class TraceFilter
    {
        public int Column, Logical, Comparison;
        public object Value;
    }

    class Trace
    {
        // The row that starts each event in the sp_trace_getdata rowset
        public const int EVENT_BEGIN = 65526;

        public readonly int Id;
        public int Status;
        public readonly Dictionary<int, SortedSet<int>> Events = new Dictionary<int, SortedSet<int>>();
        public readonly List<TraceFilter> Filters = new List<TraceFilter>();
        public readonly Queue<object[]> Rows = new Queue<object[]>();

        public Trace(int id) { Id = id; }

        public void SetEvent(int eventId, int column, bool on)
        {
            lock (this)
            {
                if (Status == 1) throw new SqlError(19070, "The trace is running; stop it before changing its events.");
                if (!Events.ContainsKey(eventId)) Events[eventId] = new SortedSet<int>();
                if (on) Events[eventId].Add(column); else Events[eventId].Remove(column);
            }
        }

        public void SetFilter(int column, int logical, int comparison, object value)
        {
            if (logical < 0 || logical > 1) throw new SqlError(19067, "Invalid logical operator " + logical + ".");
            if (comparison < 0 || comparison > 7) throw new SqlError(19067, "Invalid comparison operator " + comparison + ".");
            lock (this) Filters.Add(new TraceFilter { Column = column, Logical = logical, Comparison = comparison, Value = value });
        }

        /// <summary>
        /// Filters on one column are joined by their logical operators; the columns by AND. A
        /// column that the event lacks passes.
        /// </summary>
        bool Passes(Dictionary<int, object> cols)
        {
            Dictionary<int, bool> byColumn = new Dictionary<int, bool>();
            foreach (TraceFilter f in Filters)
            {
                object v;
                if (!cols.TryGetValue(f.Column, out v)) continue;
                bool ok = Compare(f, v);
                bool acc;
                if (!byColumn.TryGetValue(f.Column, out acc)) byColumn[f.Column] = ok;
                else byColumn[f.Column] = f.Logical == 1 ? acc || ok : acc && ok;
            }
            foreach (bool ok in byColumn.Values)
                if (!ok) return false;
            return true;
        }

        static bool Compare(TraceFilter f, object v)
        {
            if (f.Comparison >= 6)
            {
                // Brackets match only themselves here, since Regex.Escape escapes them. In SQL
                // Server's LIKE they mark a range or set of characters.
                string pattern = "^" + Regex.Escape(Values.ToText(f.Value)).Replace("%", ".*").Replace("_", ".") + "$";
                bool like = Regex.IsMatch(Values.ToText(v), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                return f.Comparison == 6 ? like : !like;
            }
            int c;
            if (v is string) c = string.Compare((string)v, Values.ToText(f.Value), StringComparison.OrdinalIgnoreCase);
            else if (v is DateTime) c = ((DateTime)v).CompareTo(Values.ToDateTime(f.Value));
            else c = Convert.ToDecimal(v).CompareTo(Convert.ToDecimal(f.Value, CultureInfo.InvariantCulture));
            switch (f.Comparison)
            {
                case 0: return c == 0;
                case 1: return c != 0;
                case 2: return c > 0;
                case 3: return c < 0;
                case 4: return c >= 0;
                default: return c <= 0;
            }
        }

        public void Raise(int eventId, Dictionary<int, object> cols)
        {
            lock (this)
            {
                SortedSet<int> wanted;
                if (Status != 1 || !Events.TryGetValue(eventId, out wanted) || wanted.Count == 0 || !Passes(cols)) return;
                Rows.Enqueue(new object[] { EVENT_BEGIN, 2, BitConverter.GetBytes((ushort)eventId) });
                foreach (int column in wanted)
                {
                    object v;
                    if (!cols.TryGetValue(column, out v) || v == null) continue;
                    byte[] data = Cols.Encode(column, v);
                    Rows.Enqueue(new object[] { column, data.Length, data });
                }
                System.Threading.Monitor.PulseAll(this);
            }
        }
    }

    static class Traces
    {
        static readonly Dictionary<int, Trace> _traces = new Dictionary<int, Trace>();
        // Trace 1 is the default trace on a real server
        static int _nextId = 2;

        public static int Create()
        {
            lock (_traces)
            {
                Trace t = new Trace(_nextId++);
                _traces[t.Id] = t;
                return t.Id;
            }
        }

        public static Trace Get(int id)
        {
            lock (_traces)
            {
                Trace t;
                if (!_traces.TryGetValue(id, out t)) throw new SqlError(19059, "Could not find the requested trace " + id + ".");
                return t;
            }
        }

        /// <summary>
        /// 0 stops the trace, 1 starts it, 2 closes and deletes a stopped one. Stopping ends its
        /// sp_trace_getdata stream.
        /// </summary>
        public static void SetStatus(int id, int status)
        {
            Trace t = Get(id);
            lock (t)
            {
                if (status == 2)
                {
                    if (t.Status == 1) throw new SqlError(19068, "The trace must be stopped before it is closed.");
                    lock (_traces) _traces.Remove(id);
                }
                else if (status != 0 && status != 1) throw new SqlError(19069, "Invalid trace status " + status + ".");
                t.Status = status == 2 ? -1 : status;
                System.Threading.Monitor.PulseAll(t);
            }
        }

        public static void Raise(int eventId, Dictionary<int, object> cols)
        {
            List<Trace> all;
            lock (_traces) all = new List<Trace>(_traces.Values);
            cols[Cols.EventClass] = eventId;
            foreach (Trace t in all) t.Raise(eventId, cols);
        }

        /// <summary>
        /// Fills the temporary table that ::fn_trace_getfilterinfo(id) is read from.
        /// </summary>
        public static void FilterInfoTable(int id)
        {
            Store.NonQuery("CREATE TEMP TABLE IF NOT EXISTS fn_trace_getfilterinfo (columnid INT, logical_operator INT, comparison_operator INT, value TEXT)", null);
            Store.NonQuery("DELETE FROM temp.fn_trace_getfilterinfo", null);
            Trace t;
            lock (_traces) _traces.TryGetValue(id, out t);
            if (t == null) return;
            lock (t)
                foreach (TraceFilter f in t.Filters)
                    Store.NonQuery("INSERT INTO temp.fn_trace_getfilterinfo VALUES (@c, @l, @o, @v)", new Dictionary<string, object>
                        { { "@c", f.Column }, { "@l", f.Logical }, { "@o", f.Comparison }, { "@v", f.Value == null ? null : Values.ToText(f.Value) } });
        }
    }
}
