using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Alravio.Configuration;
using Xunit;

namespace Alravio.Tests
{
    /// <summary>
    /// Tests against a fresh SQL Server stand-in, with the program's settings cleared.
    /// </summary>
    public abstract class StandInTests : IDisposable
    {
        protected readonly StandIn _sql = new StandIn();

        protected StandInTests()
        {
            Microsoft.Win32.RegistryKey root = Util.Registry.GetRegistryKey("", true);
            root.DeleteSubKeyTree("Configuration", false);
            root.DeleteSubKeyTree("Running", false);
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
                SqlCommand cmd = new SqlCommand(Alravio.Listener.Logger.LoggerSQLServer.CreateTSQL(db, table, false), conn);
                cmd.ExecuteNonQuery();
                cmd.CommandText = SelfAuditEvents.CreateSelfAuditTSQL(db);
                cmd.ExecuteNonQuery();
            }
        }

        protected void FailLogin(string user)
        {
            using (SqlConnection c = new SqlConnection(_sql.ConnectionString(user, "wrong")))
                Assert.Equal(18456, Assert.Throws<SqlException>(() => c.Open()).Number);
        }

        protected static void WaitFor(Func<bool> condition, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "timed out waiting at line " + line);
                Thread.Sleep(100);
            }
        }

        protected DataTable Rows(string sql)
        {
            using (SqlConnection conn = new SqlConnection(_sql.ConnectionString()))
            {
                conn.Open();
                DataTable t = new DataTable();
                t.Load(new SqlCommand(sql, conn).ExecuteReader());
                return t;
            }
        }
    }
}
