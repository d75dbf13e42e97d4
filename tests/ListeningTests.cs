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
    public class ListeningTests : IDisposable
    {
        readonly StandIn _sql = new StandIn();

        public void Dispose() { _sql.Dispose(); }

        /// <summary>
        /// The logging database as FormLogger builds it.
        /// </summary>
        void CreateLoggingDatabase(string db, string table)
        {
            DefaultReportServer.ConnectionString = _sql.ConnectionString();
            DefaultReportServer.Database = db;
            DefaultReportServer.Table = table;
            using (SqlConnection conn = new SqlConnection(_sql.ConnectionString()))
            {
                conn.Open();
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
        Listener.Listener NewListener(string id, params EventClass[] events)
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
            }
            l.EventManager.Filters.Add(new Filter("AlravioAudit%", Alravio.Listener.DataColumn.ApplicationName, FilterOperators.NotLike));
            return l;
        }

        void FailLogin(string user)
        {
            using (SqlConnection c = new SqlConnection(_sql.ConnectionString(user, "wrong")))
                Assert.Equal(18456, Assert.Throws<SqlException>(() => c.Open()).Number);
        }

        static void WaitFor(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Thread.Sleep(100);
            }
        }

        DataTable Rows(string sql)
        {
            using (SqlConnection conn = new SqlConnection(_sql.ConnectionString()))
            {
                conn.Open();
                DataTable t = new DataTable();
                t.Load(new SqlCommand(sql, conn).ExecuteReader());
                return t;
            }
        }

        [Fact]
        public void FailedLoginEndsAsARowInTheLoggingTable()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            Assert.Equal(1, Rows("SELECT name FROM master..sysdatabases WHERE name = 'AuditDb'").Rows.Count);

            Listener.Listener l = NewListener("L1", EventClass.FailedLogin);
            l.LoggerManager.Add(DefaultReportServer.Get());
            ListenerMgr mgr = new ListenerMgr();
            mgr.Add(l);
            mgr.StartMonitoringAsynch(l);
            WaitFor(() => l.State == Listener.Listener.ListenerState.Listening);

            FailLogin("intruder");
            FailLogin("intruder2");
            WaitFor(() => Rows("SELECT RowNumber FROM AuditDb..LogData").Rows.Count > 0);
            DataRow row = Rows("SELECT * FROM AuditDb..LogData (NOLOCK) ORDER BY RowNumber").Rows[0];
            Assert.Equal(20, row["EventClass"]);
            Assert.Equal("intruder", row["LoginName"]);
            Assert.Equal("Login failed for user 'intruder'.", row["TextData"]);
            Assert.Equal(0, row["Success"]);
            Assert.IsType<DateTime>(row["StartTime"]);

            mgr.StopMonitoring();
            WaitFor(() => l.State == Listener.Listener.ListenerState.Closed);
        }
    }
}
