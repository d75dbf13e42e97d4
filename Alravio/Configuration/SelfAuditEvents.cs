using System;
using System.Data.SqlClient;
using Alravio.Debug;

namespace Alravio.Configuration
{
    /// <summary>
    /// The program's own audit trail: one row per change in the Alravio_S3lfAud1t table of the
    /// logging database.
    /// </summary>
    public static class SelfAuditEvents
    {
        /// <summary>
        /// Stored as an int in EventId, numbered from 1 in declaration order. Inserting or
        /// reordering members renumbers every later one and changes the meaning of rows already in
        /// the table.
        /// </summary>
        public enum SelfAudit
        {
            ListenerAdded = 1,
            ListenerModified,
            ListenerDeleted,
            ListenerStarted,
            ListenerStopped,
            ListenerActivated,
            ListenerDectivated,
            LOGGING_DB_OPEN,
            LOGGING_DB_CREATION,
            LOGGING_DB_OVERRIDE,
        }

        private const String TABLE = "Alravio_S3lfAud1t";

        /// <summary>
        /// Failures are logged; the change itself is not undone.
        /// </summary>
        public static void StoreEvent(SelfAudit evt, String description)
        {
            try
            {
                String user = Environment.UserDomainName + "\\" + Environment.UserName;
                using (SqlConnection conn = new SqlConnection(DefaultReportServer.ConnectionString))
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("INSERT INTO [" + DefaultReportServer.Database + "]..[" + TABLE + "] " +
                        "(EffDate, EventId, EventDescr, UserIdentity, Workstation, SQLXPertHash) " +
                        "VALUES (@EffDate, @EventId, @EventDescr, @UserIdentity, @Workstation, @Hash)", conn);
                    // Read once so that EffDate and the hashed text carry the same instant.
                    DateTime now = DateTime.Now;
                    cmd.Parameters.AddWithValue("@EffDate", now);
                    cmd.Parameters.AddWithValue("@EventId", (int)evt);
                    cmd.Parameters.AddWithValue("@EventDescr", description);
                    cmd.Parameters.AddWithValue("@UserIdentity", user);
                    cmd.Parameters.AddWithValue("@Workstation", Environment.MachineName);
                    // The hashed text joins the round-trip ("o") timestamp, the event number, the
                    // description and the user with no separators.
                    cmd.Parameters.AddWithValue("@Hash", Util.Encryption.getMd5Hash(now.ToString("o") + (int)evt + description + user, new Byte[16]));
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Log.LogError("Self audit event not stored: " + evt.ToString() + " " + description + ": " + ex.Message);
            }
        }

        /// <summary>
        /// T-SQL that creates the self-audit table in database when it is missing.
        /// </summary>
        public static String CreateSelfAuditTSQL(String database)
        {
            // The table is created only when the database has no user table of this name.
            // Rerunning the script keeps an existing table and its rows.
            return "if (not exists(SELECT id from " + database + "..sysobjects (nolock) where xtype = 'u' and name = '" + TABLE + "'))\r\n" +
                "CREATE TABLE [" + database + "]..[" + TABLE + "] (\r\n" +
                "\t[RowNumber] [int] IDENTITY (1, 1) NOT NULL ,\r\n" +
                "\t[EffDate] [datetime] NOT NULL DEFAULT (GetDate()),\r\n" +
                "\t[EventId] [int] NOT NULL ,\r\n" +
                "\t[EventDescr] [nvarchar] (1024) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,\r\n" +
                "\t[UserIdentity] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,\r\n" +
                "\t[Workstation] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,\r\n" +
                "\t[SQLXPertHash] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL\r\n" +
                "\tPRIMARY KEY CLUSTERED ([RowNumber]) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]\r\n";
        }
    }
}
