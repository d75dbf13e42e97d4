// Stand-in for Microsoft SQL Server (not the real product): one client connection, from
// PRELOGIN and LOGIN7 to batches, RPCs and ATTENTION.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    class Session : IRequest
    {
        public const string Version = "Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (X64) - stand-in over SQLite";
        static readonly Dictionary<string, string> Logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static int _nextSpid = 51;
        public static string ServerName = Environment.MachineName;

        readonly TcpClient _client;
        readonly TdsStream _tds;
        readonly int _spid;
        string _login = "", _host = "", _app = "";
        int _pid;
        public string Database = "master";

        // The request being answered
        TokenWriter _out;
        bool _rpc;
        int _streamTrace = -1;
        List<KeyValuePair<string, List<string>>> _statements;
        volatile bool _attention;
        volatile bool _streaming;
        readonly Queue<KeyValuePair<byte, byte[]>> _inbox = new Queue<KeyValuePair<byte, byte[]>>();

        public static void AddLogin(string name, string password) { lock (Logins) Logins[name] = password; }

        public static void ChangePassword(string name, string password)
        {
            lock (Logins)
            {
                if (!Logins.ContainsKey(name)) throw new SqlError(15151, "Cannot alter the login '" + name + "', because it does not exist.");
                Logins[name] = password;
            }
        }

        public Session(TcpClient client)
        {
            _client = client;
            _tds = new TdsStream(client.GetStream());
            _spid = Interlocked.Increment(ref _nextSpid);
        }

        Session IRequest.Session { get { return this; } }

        /// <summary>
        /// The columns that every event of this connection carries.
        /// </summary>
        public Dictionary<int, object> EventColumns(DateTime start)
        {
            DateTime now = DateTime.Now;
            Dictionary<int, object> c = new Dictionary<int, object>();
            c[Cols.SPID] = _spid;
            c[Cols.LoginName] = _login;
            c[Cols.HostName] = _host;
            c[Cols.ApplicationName] = _app;
            c[Cols.ClientProcessID] = _pid;
            c[Cols.NTUserName] = "";
            c[Cols.ServerName] = ServerName;
            c[Cols.DatabaseName] = Database;
            c[Cols.DatabaseID] = Store.DatabaseId(Database);
            // Each login is a user of the same name in every database; sa is dbo there
            c[Cols.DBUserName] = _login == "sa" ? "dbo" : _login;
            c[Cols.StartTime] = start;
            c[Cols.EndTime] = now;
            c[Cols.Duration] = (long)(now - start).TotalMilliseconds * 1000;
            // Reads, Writes and CPU are always zero in this stub, unlike SQL Server, which reports
            // the work each event did.
            c[Cols.Reads] = 0L;
            c[Cols.Writes] = 0L;
            c[Cols.CPU] = 0;
            return c;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] msg = _tds.ReadMessage(out type);
                if (msg == null || type != TdsStream.PRELOGIN) return;
                _tds.Send(new byte[] {
                    0x00, 0x00, 0x1A, 0x00, 0x06, 0x01, 0x00, 0x20, 0x00, 0x01, 0x02, 0x00, 0x21, 0x00, 0x01,
                    0x03, 0x00, 0x22, 0x00, 0x00, 0x04, 0x00, 0x22, 0x00, 0x01, 0xFF,
                    0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02, 0x00, 0x00 }, true);
                msg = _tds.ReadMessage(out type);
                if (msg == null || type != TdsStream.LOGIN7 || !Login(msg)) return;

                Thread reader = new Thread(ReadRequests);
                reader.IsBackground = true;
                reader.Start();
                while (true)
                {
                    KeyValuePair<byte, byte[]> req;
                    lock (_inbox)
                    {
                        while (_inbox.Count == 0) Monitor.Wait(_inbox);
                        req = _inbox.Dequeue();
                    }
                    if (req.Value == null) return;
                    if (req.Key == TdsStream.ATTENTION)
                    {
                        TokenWriter w = new TokenWriter();
                        w.Done(0xFD, TokenWriter.DONE_ATTN, 0, 0);
                        _tds.Send(w.ToArray(), true);
                    }
                    else Answer(req.Key, req.Value);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("session " + _spid + ": " + ex.Message);
            }
            finally
            {
                _client.Close();
            }
        }

        /// <summary>
        /// Reads requests while the session answers, so that an ATTENTION reaches a running stream.
        /// </summary>
        void ReadRequests()
        {
            while (true)
            {
                byte type;
                byte[] msg = _tds.ReadMessage(out type);
                if (type == TdsStream.ATTENTION && _streaming) { _attention = true; continue; }
                lock (_inbox)
                {
                    _inbox.Enqueue(new KeyValuePair<byte, byte[]>(type, msg));
                    Monitor.PulseAll(_inbox);
                }
                if (msg == null) return;
            }
        }

        bool Login(byte[] msg)
        {
            RequestReader r = new RequestReader(msg);
            Func<int, string> field = offset =>
            {
                r.Pos = offset;
                int at = r.UShort(), chars = r.UShort();
                r.Pos = at;
                return r.UString(chars);
            };
            _tds.PacketSize = Math.Max(512, Math.Min(32767, (int)BitConverter.ToUInt32(msg, 8)));
            _pid = (int)BitConverter.ToUInt32(msg, 16);
            _host = field(36);
            _login = field(40);
            r.Pos = 44;
            int pwAt = r.UShort(), pwChars = r.UShort();
            byte[] pw = new byte[pwChars * 2];
            for (int i = 0; i < pw.Length; i++)
            {
                int b = msg[pwAt + i] ^ 0xA5;
                pw[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
            }
            string password = Encoding.Unicode.GetString(pw);
            _app = field(48);
            string db = field(68);
            DateTime now = DateTime.Now;

            string expected;
            bool ok;
            // A LOGIN7 that asks for integrated Windows security always fails in this stub, unlike
            // SQL Server, which accepts it.
            lock (Logins) ok = Logins.TryGetValue(_login, out expected) && expected == password && ((msg[25] & 0x80) == 0);
            if (ok && db != "" && !Store.DatabaseExists(db)) ok = false;
            TokenWriter w = new TokenWriter();
            Dictionary<int, object> cols = EventColumns(now);
            if (!ok)
            {
                string text = "Login failed for user '" + _login + "'.";
                w.Error(18456, 1, 14, text, ServerName);
                w.Done(0xFD, TokenWriter.DONE_ERROR, 0, 0);
                cols[Cols.TextData] = text;
                cols.Remove(Cols.DBUserName);
                cols[Cols.Success] = 0;
                cols[Cols.Error] = 18456;
                // Raised before the answer, so the client's next login is traced after this one
                Traces.Raise(20, cols);
                _tds.Send(w.ToArray(), true);
                return false;
            }
            if (db != "") Database = db;
            w.EnvChange(1, Database, "master");
            w.CollationChange();
            w.EnvChange(4, _tds.PacketSize.ToString(), _tds.PacketSize.ToString());
            w.LoginAck();
            w.Done(0xFD, 0, 0, 0);
            cols[Cols.Success] = 1;
            Traces.Raise(14, cols);
            _tds.Send(w.ToArray(), true);
            return true;
        }

        void Answer(byte type, byte[] msg)
        {
            _out = new TokenWriter();
            _rpc = type == TdsStream.RPC;
            _streamTrace = -1;
            _statements = new List<KeyValuePair<string, List<string>>>();
            DateTime start = DateTime.Now;
            RequestReader r = new RequestReader(msg);
            r.SkipAllHeaders();
            string text = "";
            bool success = true;
            try
            {
                // Only batches and RPCs are answered in this stub; any other request type fails
                // with 50000, while SQL Server also takes transaction manager and bulk load
                // requests.
                if (type == TdsStream.BATCH)
                {
                    text = r.UString((msg.Length - r.Pos) / 2);
                    new Interpreter(this, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)).Run(text);
                }
                else if (type == TdsStream.RPC)
                    text = Rpc(r);
                else throw new SqlError(50000, "Request type " + type + " is not supported.");
            }
            catch (SqlError e)
            {
                success = false;
                _out.Error(e.Number, 1, 16, e.Message, ServerName);
                Done(TokenWriter.DONE_ERROR, 0, 0);
            }

            if (_streamTrace >= 0) { Stream(); return; }
            if (_rpc)
            {
                _out.ReturnStatus(success ? 0 : 1);
                _out.Done(0xFE, 0, 0xE0, 0);
            }
            else _out.Done(0xFD, 0, 0, 0);
            _tds.Send(_out.ToArray(), true);
            RaiseRequestEvents(text, start, success);
        }

        void RaiseRequestEvents(string text, DateTime start, bool success)
        {
            foreach (KeyValuePair<string, List<string>> s in _statements)
            {
                Dictionary<int, object> cols = EventColumns(start);
                cols[Cols.TextData] = s.Key;
                Traces.Raise(_rpc ? 45 : 41, cols);
            }
            Dictionary<int, object> done = EventColumns(start);
            done[Cols.TextData] = text;
            done[Cols.Success] = success ? 1 : 0;
            Traces.Raise(_rpc ? 10 : 12, done);
        }

        string Rpc(RequestReader r)
        {
            ushort nameLen = r.UShort();
            // Procedure id 10 is the only well-known id here; any other id becomes an empty name,
            // while SQL Server also knows the others, such as sp_prepare.
            string proc = nameLen == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "") : r.UString(nameLen);
            r.UShort();
            List<object> values = new List<object>();
            Dictionary<string, object> named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            StringBuilder text = new StringBuilder("exec " + proc);
            while (!r.AtEnd)
            {
                int nameChars = r.Byte();
                if (nameChars == 0xFF || nameChars == 0xFE) break;
                string name = r.UString(nameChars);
                r.Byte();
                object v = r.TypedValue();
                if (name == "" || values.Count < 2) values.Add(v); else named[name.ToLowerInvariant()] = v;
                text.Append((values.Count + named.Count == 1 ? " " : ", ") + (name == "" ? "" : name + "=") + (v is string ? "N'" + ((string)v).Replace("'", "''") + "'" : Values.ToText(v)));
            }
            new Interpreter(this, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)).Call(proc.ToLowerInvariant(), values, named, null);
            return text.ToString();
        }

        void Done(ushort status, ushort curCmd, long count)
        {
            _out.Done(_rpc ? (byte)0xFF : (byte)0xFD, (ushort)(status | TokenWriter.DONE_MORE), curCmd, count);
        }

        void IRequest.Result(List<Column> columns, List<object[]> rows)
        {
            _out.ColMetadata(columns);
            foreach (object[] row in rows) _out.Row(columns, row);
            Done(TokenWriter.DONE_COUNT, 0xC1, rows.Count);
        }

        void IRequest.Count(int rows) { Done(TokenWriter.DONE_COUNT, 0xC3, rows); }

        void IRequest.StatementDone(string text, List<string> tables, bool success, DateTime start)
        {
            _statements.Add(new KeyValuePair<string, List<string>>(text, tables));
            foreach (string table in tables)
            {
                Dictionary<int, object> cols = EventColumns(start);
                cols[Cols.TextData] = text;
                cols[Cols.ObjectName] = table;
                cols[Cols.Success] = success ? 1 : 0;
                Traces.Raise(114, cols);
            }
        }

        void IRequest.Stream(int traceId) { _streamTrace = traceId; }

        /// <summary>
        /// sp_trace_getdata: rows as the trace collects them, until the trace is stopped or the
        /// client sends ATTENTION.
        /// </summary>
        void Stream()
        {
            Trace t = Traces.Get(_streamTrace);
            List<Column> columns = new List<Column> { new Column("columnid", ColType.Int), new Column("length", ColType.Int), new Column("data", ColType.VarBinary) };
            _out.ColMetadata(columns);
            // A trace start marker (event class 65534) follows the metadata, as the client reads
            // past it before ExecuteReader returns.
            _out.Row(columns, new object[] { Trace.EVENT_BEGIN, 2, BitConverter.GetBytes((ushort)65534) });
            _tds.Send(_out.ToArray(), false);
            _attention = false;
            _streaming = true;
            long count = 0;
            try
            {
                while (true)
                {
                    TokenWriter w = new TokenWriter();
                    bool stopped;
                    lock (t)
                    {
                        if (t.Rows.Count == 0 && t.Status == 1 && !_attention) Monitor.Wait(t, 200);
                        while (t.Rows.Count > 0 && w.Length < 32000) { w.Row(columns, t.Rows.Dequeue()); count++; }
                        stopped = t.Status != 1;
                    }
                    if (_attention)
                    {
                        w = new TokenWriter();
                        w.Done(0xFD, TokenWriter.DONE_ATTN, 0, 0);
                        _tds.Send(w.ToArray(), true);
                        return;
                    }
                    if (w.Length > 0) _tds.Send(w.ToArray(), false);
                    if (stopped && w.Length == 0)
                    {
                        w.Done(0xFF, TokenWriter.DONE_MORE | TokenWriter.DONE_COUNT, 0xC1, count);
                        w.ReturnStatus(0);
                        w.Done(0xFE, TokenWriter.DONE_MORE, 0xE0, 0);
                        w.Done(0xFD, 0, 0, 0);
                        _tds.Send(w.ToArray(), true);
                        return;
                    }
                }
            }
            finally { _streaming = false; }
        }
    }
}
