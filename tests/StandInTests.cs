using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Alravio.Configuration;
using Alravio.Listener;
using Alravio.Listener.SQLEvents;
using Xunit;

namespace Alravio.Tests
{
    /// <summary>
    /// Tests against a fresh SQL Server stand-in, with the program's settings cleared.
    /// </summary>
    public abstract class StandInTests : IDisposable
    {
        protected readonly StandIn _sql = new StandIn();

        /// <summary>
        /// Clears the stored configuration, running state and queued commands so that every test
        /// starts from no saved settings and Ui.Commands sees only what this test posts.
        /// </summary>
        protected StandInTests()
        {
            Util.Registry.DeleteSubKeyTree("Configuration", "");
            Util.Registry.DeleteSubKeyTree("Running", "");
            Alravio.Command.Clear();
        }

        public void Dispose() { _sql.Dispose(); }

        /// <summary>
        /// The logging database as FormLogger builds it.
        /// </summary>
        protected void CreateLoggingDatabase(string db, string table)
        {
            DefaultReportServer.ConnectionString = _sql.ConnectionString();
            DefaultReportServer.Database = db;
            DefaultReportServer.Table = table;
            using (SqlConnection conn = new SqlConnection(_sql.ConnectionString()))
            {
                conn.Open();
                // The event table is created first, and the self-audit table second in the same
                // database.
                SqlCommand cmd = new SqlCommand(Alravio.Listener.Logger.LoggerSQLServer.CreateTSQL(db, table, false), conn);
                cmd.ExecuteNonQuery();
                cmd.CommandText = SelfAuditEvents.CreateSelfAuditTSQL(db);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A listener as FormConfigure saves one: its events with the extra columns, and its own
        /// report connections left out.
        /// </summary>
        protected Listener.Listener NewListener(string id, params EventClass[] events)
        {
            Listener.Listener l = new Listener.Listener(_sql.Server, "sa", "Secret1", false, id);
            l.EventManager.AddRange(events, true);
            foreach (Alravio.Listener.SQLEventClasses.IEventClass ec in l.EventManager.EventClasses)
            {
                ec.Add(new SQLEventApplicationName());
                ec.Add(new SQLEventHostName());
                ec.Add(new SQLEventLoginName());
                ec.Add(new SQLEventStartTime());
                ec.Add(new SQLEventTextData());
                ec.Add(new SQLEventDatabaseName());
                ec.Add(new SQLEventDBUserName());
            }
            // Leaves out events whose application name starts with AlravioAudit. Rows connects as
            // "AlravioAudit tests", so the tests' own queries never turn up as logged events.
            l.EventManager.Filters.Add(new Filter("AlravioAudit%", Alravio.Listener.DataColumn.ApplicationName, FilterOperators.NotLike));
            return l;
        }

        protected void FailLogin(string user)
        {
            // 18456 is SQL Server's login-failed error, so the failed attempt has to be a refused
            // login and not some other error.
            using (SqlConnection c = new SqlConnection(_sql.ConnectionString(user, "wrong")))
                Assert.Equal(18456, Assert.Throws<SqlException>(() => c.Open()).Number);
        }

        /// <summary>
        /// Polls every 100 ms for up to 20 seconds. The caller's line number is put into the
        /// timeout message so the failing wait can be found.
        /// </summary>
        protected static void WaitFor(Func<bool> condition, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "timed out waiting at line " + line);
                // The event views poll on the window's thread
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The event log's entries in the order written.
        /// </summary>
        protected static string EventLog()
        {
            // The variable holds "local:" followed by a folder. Only the part after the prefix is
            // used as the log folder.
            string folder = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE").Substring("local:".Length);
            string[] files = System.IO.Directory.GetFiles(folder, "*.log", System.IO.SearchOption.AllDirectories);
            // Files are named by number and sorted as integers, so 10.log comes after 9.log; a
            // plain string sort would put it first. A file name that is not a number makes
            // int.Parse throw.
            Array.Sort(files, (a, b) => int.Parse(System.IO.Path.GetFileNameWithoutExtension(a)).CompareTo(int.Parse(System.IO.Path.GetFileNameWithoutExtension(b))));
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string f in files)
                sb.Append(System.IO.File.ReadAllText(f));
            return sb.ToString();
        }

        protected DataTable Rows(string sql)
        {
            // Uses the application name that the listener filter excludes, so these queries are
            // not logged as events.
            using (SqlConnection conn = new SqlConnection(_sql.ConnectionString("sa", "Secret1", "AlravioAudit tests")))
            {
                conn.Open();
                DataTable t = new DataTable();
                t.Load(new SqlCommand(sql, conn).ExecuteReader());
                return t;
            }
        }
    }
}
