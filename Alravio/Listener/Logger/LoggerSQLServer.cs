/*
 * Writes each traced event as a row in a SQL Server table. Start subscribes SaveData to the
 * listener's DataColumnsEvent and opens a connection. For each event, SaveData builds an
 * sp_executesql INSERT with one @P parameter per non-null column plus five extra columns, and runs
 * it on the shared command. Stop unsubscribes and closes the connection. CreateTSQL produces the
 * script that creates the target database and table. alock serializes event handling and settings
 * changes, and connectLock serializes opening the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Xml.Serialization;
using Alravio.Debug;
using Alravio.Listener;
using Alravio.Listener.SQLEventClasses;
using Exception = System.Exception;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.Logger
{
    [Serializable()]
    internal sealed class LoggerSQLServer : BaseLogger, ILogger
    {

        #region Init

        /// <summary>
        /// %1 is the database, %2 the table and %3 is 1 or 0 for overriding; char(39) yields a
        /// quote inside the dynamic strings. The three statements run in order: create the database
        /// if missing, drop the table only when %3 is 1, then create the table if missing. An
        /// override therefore leaves an empty table. Column names must match the IDataColumn names
        /// and the five extra columns that SaveData inserts.
        /// </summary>
        private const string SQL_BUILD_DB = @"
                    declare @cmd1 nvarchar(2000)
                    declare @cmd2 nvarchar(2000)
                    declare @cmd3 nvarchar(4000)
                    SET @cmd1 = N'
                    if (not exists(SELECT dbid from master..sysdatabases (nolock) where name = ' + char(39) + '%1' + char(39) + '))
	                                        CREATE DATABASE %1'

                    SET @cmd2 = N'if (exists(SELECT id from %1..sysobjects (nolock) where xtype = ' + char(39) + 'u' + char(39) + ' and name = ' + char(39) + '%2' + char(39) + ' and 1 = %3))
                                            DROP TABLE %1..%2'

                    SET @cmd3 = N'if (not exists(SELECT id from %1..sysobjects (nolock) where xtype = ' + char(39) + 'u' + char(39) + ' and name = ' + char(39) + '%2' + char(39) + '))
                    CREATE TABLE [%1]..[%2] (
	                    [RowNumber] [int] IDENTITY (1, 1) NOT NULL ,
	                    [EventClass] [int] NULL ,
	                    [TextData] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [BinaryData] [image] NULL ,
	                    [DatabaseID] [int] NULL ,
	                    [TransactionID] [bigint] NULL ,
	                    [NTUserName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [NTDomainName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [HostName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [ClientProcessID] [int] NULL ,
	                    [ApplicationName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [LoginName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [SPID] [int] NULL ,
	                    [Duration] [bigint] NULL ,
	                    [StartTime] [datetime] NULL ,
	                    [EndTime] [datetime] NULL ,
	                    [Reads] [bigint] NULL ,
	                    [Writes] [bigint] NULL ,
	                    [CPU] [int] NULL ,
	                    [Permissions] [int] NULL ,
	                    [Severity] [int] NULL ,
	                    [EventSubClass] [int] NULL ,
	                    [ObjectID] [int] NULL ,
	                    [Success] [int] NULL ,
	                    [IndexID] [int] NULL ,
	                    [IntegerData] [int] NULL ,
	                    [ServerName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [ObjectType] [int] NULL ,
	                    [NestLevel] [int] NULL ,
	                    [State] [int] NULL ,
	                    [Error] [int] NULL ,
	                    [Mode] [int] NULL ,
	                    [Handle] [int] NULL ,
	                    [ObjectName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [DatabaseName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [FileName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [OwnerName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [RoleName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [TargetUserName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [DBUserName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [LoginSid] [image] NULL ,
	                    [TargetLoginName] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [TargetLoginSid] [image] NULL ,
	                    [ColumnPermissions] [int] NULL ,
	                    [SQLXPertSQLServerName] [nvarchar] (50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [SQLXPertSQLServerVersion] [nvarchar] (10) COLLATE SQL_Latin1_General_CP1_CI_AS NULL ,
	                    [SQLXPertEventDateTime] [datetime] NULL DEFAULT (GetDate()),
	                    [SQLXPertHash] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                    [SQLXPertCID] [nvarchar] (128) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	                    [SQLXPertGUID] [nvarchar] (36) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL 
	                    PRIMARY KEY  CLUSTERED 
	                    (
		                    [RowNumber]
	                    )  ON [PRIMARY] 
                    ) ON [PRIMARY] 	
                    '

        exec sp_executesql @cmd1
        exec sp_executesql @cmd2
        exec sp_executesql @cmd3
                    ";
        /// <summary>
        /// alock guards event data and settings. connectLock guards opening the connection.
        /// </summary>
        private object alock = new object();
        private object connectLock = new object();

        /// <summary>
        /// SaveData uses these two names whenever Database is "", in which case Table is ignored
        /// too.
        /// </summary>
        string DEFAULT_DB = "TelviNia_Logger";
        string DEFAULT_TABLE = "LogData";

        string _db = "";
        string _table = "";
        /// <summary>
        /// Kept as given. The ConnectionStr getter returns it in storage form, and Connect decodes
        /// that form back before use.
        /// </summary>
        string _connStr = "";

        /// <summary>
        /// Not serialized, so a deserialized logger has no command or connection until Start or
        /// SaveData connects.
        /// </summary>
        [NonSerialized()]
        SqlCommand _cmd = null;

        [NonSerialized()]
        SqlConnection _conn = null;

        /// <summary>
        /// The settings go through the property setters, which take alock.
        /// </summary>
        public LoggerSQLServer(Listener listener, string connString, string database, string table, string id)
            : base(listener)
        {
            ID = id;

            Table = table;
            Database = database;
            ConnectionStr = connString;
        }

        /// <summary>
        /// Database stays "", so inserts go to the default database and table.
        /// </summary>
        public LoggerSQLServer(Listener listener, string connString)
            : base(listener)
        {
            ConnectionStr = connString;
        }

        /// <summary>
        /// The copy gets the same settings but is neither subscribed nor connected until its own
        /// Start.
        /// </summary>
        public ILogger Clone()
        {
            return new LoggerSQLServer(_listener, _connStr, _db, _table, _id);
        }

        /// <summary>
        /// Plain text replacement of every occurrence. For example, ("Logs", "Events", true) gives
        /// a script that drops and recreates [Logs]..[Events].
        /// </summary>
        public static string CreateTSQL(string database, string table, bool overrideTable)
        {
            string sqlStr = SQL_BUILD_DB;

            sqlStr = sqlStr.Replace("%1", database);
            sqlStr = sqlStr.Replace("%2", table);
            sqlStr = sqlStr.Replace("%3", overrideTable ? "1" : "0");

            return sqlStr;
        }

        #endregion //end Init

        #region ILogger Members

        public LoggerType LogType
        {
            get
            {
                return LoggerType.SQLServer;
            }
        }

        /// <summary>
        /// Subscribes only while no connection exists, so repeated Start calls do not add the
        /// handler twice. If subscribing or connecting throws, the error is logged and Stop undoes
        /// the subscription and clears the connection.
        /// </summary>
        public void Start()
        {
            try
            {
                if (_conn == null)
                {
                    _listener.DataColumnsEvent += SaveData;

                    Connect();
                }
            }
            catch (Exception e)
            {
                Log.LogError(e.Message + System.Environment.NewLine
                    + ((e.InnerException == null) ? "" : e.InnerException.Message) + System.Environment.NewLine
                    + e.StackTrace, EventLogEntryType.Error);

                System.Diagnostics.Debug.WriteLine(e.Message);

                Stop();
            }
        }

        /// <summary>
        /// Each call replaces both the connection and the command. It is called from Start and from
        /// SaveData when the connection is missing or closed.
        /// </summary>
        private void Connect()
        {
            lock (connectLock)
            {
                _conn = new SqlConnection();
                _conn.ConnectionString = EventUtil.GetStringFromStorage(ConnectionStr, true);

                // An Application Name is appended only when the caller gave none, so the trace can
                // tell these inserts apart. The separator in front keeps it apart from the last
                // setting of the string.
                if (!_conn.ConnectionString.Contains("Application Name"))
                {
                    _conn.ConnectionString += ";Application Name=" + EventMgr.ApplicationNameWithPID + ";";
                }

                // Open throws when the server can't be reached. Start and SaveData catch and log
                // that.
                _conn.Open();

                _cmd = new SqlCommand();
                _cmd.Connection = _conn;
            }
        }

        /// <summary>
        /// Handler for the listener's event. It copies the event fields under alock, connects if
        /// needed, then builds and runs the INSERT under alock again. Every exception, including a
        /// failed retry, is logged and not rethrown, so one bad event does not stop later ones.
        /// </summary>
        private void SaveData(object info)
        {
            IDataColumn[] dataColumnList;
            IEventClass eventClass;
            string version;
            string sqlServer;
            string guid;

            lock (alock)
            {
                if (Environment.UserInteractive) Console.WriteLine(" Logging sql eventid: " + ((EventInfo)info).guid);

                version = ((EventInfo)info).Version;
                sqlServer = ((EventInfo)info).SQLServer;
                dataColumnList = ((EventInfo)info).EventObj;
                eventClass = ((EventInfo)info).EventClass;
                guid = ((EventInfo)info).guid;
            }

            try
            {
                // Reconnects when there is no connection yet or it has closed. Other states, such
                // as Broken, skip the insert for this event.
                if (_conn == null || (_conn.State == ConnectionState.Closed))
                    Connect();

                if (_conn != null && (_conn.State == ConnectionState.Open))
                {
                    lock (alock)
                    {
                        string cmdText = "";
                        string columnNameList = "";
                        string columnValueNameList = "";
                        string columnTypeSQLList = "";
                        string columnValueList = "";

                        // Parameters are numbered from 1. After the loop the value is the count of
                        // non-null columns plus 1, the next free number.
                        int columnCount = 1;

                        string clientProcessIDSQL = "";
                        string hostNameSQL = "";
                        string applicationNameSQL = "";
                        string loginNameSQL = "";
                        string textDataSQL = "";

                        // Null entries are skipped and use no parameter number.
                        foreach (IDataColumn column in dataColumnList)
                        {
                            if (column != null)
                            {
                                // The literal forms of ApplicationName, ClientProcessID, HostName
                                // and LoginName feed the client hash below.
                                switch (column.DataColumnID)
                                {
                                    case DataColumn.ApplicationName:
                                        applicationNameSQL = GetColumnDataSQL(column);
                                        break;
                                    case DataColumn.ClientProcessID:
                                        clientProcessIDSQL = GetColumnDataSQL(column);
                                        break;
                                    case DataColumn.HostName:
                                        hostNameSQL = GetColumnDataSQL(column);
                                        break;
                                    case DataColumn.LoginName:
                                        loginNameSQL = GetColumnDataSQL(column);
                                        break;
                                    case DataColumn.TextData:
                                        textDataSQL = GetColumnDataSQL(column);
                                        break;
                                }

                                // The four lists grow in step. For example, HostName then SPID
                                // gives "[HostName], [SPID]", "@P1, @P2", "@P1 nvarchar(n), @P2
                                // int" and "N'host', 55".
                                columnNameList += ((columnCount > 1) ? ", " : "") + "[" + column.Name + "]";
                                columnValueNameList += ((columnCount > 1) ? ", " : "") + "@P" + columnCount.ToString();

                                columnTypeSQLList += ((columnCount > 1) ? ", " : "") + "@P" + columnCount.ToString() + " " + GetColumnTypeSQL(column.DataColumnID, column.Length);

                                columnValueList += ((columnCount > 1) ? ", " : "") + GetColumnDataSQL(column);

                                columnCount++;
                            }
                        }

                        // No insert is issued when every column was null.
                        if (columnCount > 1)
                        {
                            // The MD5 is taken over the value list before the extra values are
                            // appended, so it covers only the event's own columns.
                            string sqlDataHash = Alravio.Util.Encryption.getMd5Hash(columnValueList, new Byte[16]);
                            // Joins host, process id, login and application with dots. Missing
                            // ones contribute "".
                            string hostHash = ((hostNameSQL == null) ? "" : hostNameSQL) + "." +
                                ((clientProcessIDSQL == null) ? "" : clientProcessIDSQL) + "." +
                                ((loginNameSQL == null) ? "" : loginNameSQL) + "." +
                                ((applicationNameSQL == null) ? "" : applicationNameSQL);

                            // Stores the decimal text of the joined string's hash code.
                            hostHash = hostHash.GetHashCode().ToString();

                            // The five extra columns take parameter numbers columnCount to
                            // columnCount + 4. Their declared types match the table's nvarchar
                            // lengths of 50, 10, 128, 128 and 36.
                            columnNameList += ", [SQLXPertSQLServerName], [SQLXPertSQLServerVersion], [SQLXPertHash], [SQLXPertCID], [SQLXPertGUID] ";
                            columnValueNameList += ", @P" + columnCount.ToString() + ", @P" + (columnCount + 1).ToString() + ", @P" + (columnCount + 2).ToString() + ", @P" + (columnCount + 3).ToString() + ", @P" + (columnCount + 4).ToString();
                            columnTypeSQLList += ", @P" + columnCount.ToString() + " nvarchar(50), @P" + (columnCount + 1).ToString() + " nvarchar(10), @P" + (columnCount + 2).ToString() + " nvarchar(128), @P" + (columnCount + 3).ToString() + " nvarchar(128), @P" + (columnCount + 4).ToString() + " nvarchar(36) ";
                            columnValueList += ", N'" + EscapeSQL(sqlServer) + "', N'" + EscapeSQL(version) + "', N'" + sqlDataHash + "', N'" + hostHash + "', N'" + EscapeSQL(guid) + "'";


                            // Shape: exec sp_executesql N'INSERT INTO [db]..[table] (cols) VALUES
                            // (@P1, ...)', N'@P1 type, ...', value1, ... with the values passed as
                            // positional arguments. Database and Table are used only when Database
                            // is non-empty.
                            cmdText = @"exec sp_executesql N'INSERT INTO " + ((Database != "") ? "[" + Database + "]..[" + Table : "[" + DEFAULT_DB + "]..[" + DEFAULT_TABLE) + @"] " +
                                "(" + columnNameList + ") VALUES (" + columnValueNameList + @")', N'" + columnTypeSQLList + @"', " + columnValueList + @"";

                            _cmd.CommandText = cmdText;

                            try
                            {
                                _cmd.ExecuteNonQuery();
                            }
                            catch (Exception er)
                            {
                                // Retries once, and only when the connection is now closed. Any
                                // other failure is rethrown to the outer catch, which logs it.
                                Alravio.Debug.Log.Trace(er.Message);

                                if ((_conn != null) && (_conn.State == ConnectionState.Closed))
                                {
                                    lock (connectLock)
                                    {
                                        _conn.Open();
                                    }

                                    _cmd.ExecuteNonQuery();
                                }
                                else
                                    throw;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);

                Log.LogError(e.Message + System.Environment.NewLine
                    + ((e.InnerException == null) ? "" : e.InnerException.Message) + System.Environment.NewLine
                    + e.StackTrace, EventLogEntryType.Error);
            }
        }

        private static string EscapeSQL(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Strings become N'...' with quotes doubled, times are quoted as they are, and every other
        /// type is inserted as raw text. Numeric columns therefore rely on Text being a valid
        /// literal. A string column with null Text throws.
        /// </summary>
        internal string GetColumnDataSQL(IDataColumn column)
        {
            string dataStr;

            if (column.VariableType == TypeVal.STRING)
                dataStr = "N'" + column.Text.Replace("'", "''") + "'";
            else if (column.VariableType == TypeVal.SYSTEMTIME)
                dataStr = "'" + column.Text + "'";
            else
                dataStr = column.Text;

            return dataStr;
        }

        /// <summary>
        /// Maps a column to its declared parameter type, which matches the table's column types
        /// except for EventClass. Name columns use the given length, so HostName with 128 gives
        /// "nvarchar(128)". Columns not listed get "", leaving that parameter without a type.
        /// </summary>
        internal string GetColumnTypeSQL(DataColumn dataColumnID, int length)
        {
            string type = "";

            switch (dataColumnID)
            {
                case DataColumn.NTUserName:
                case DataColumn.NTDomainName:
                case DataColumn.HostName:
                case DataColumn.ApplicationName:
                case DataColumn.LoginName:
                case DataColumn.ServerName:
                case DataColumn.ObjectName:
                case DataColumn.DatabaseName:
                case DataColumn.FileName:
                case DataColumn.OwnerName:
                case DataColumn.RoleName:
                case DataColumn.TargetUserName:
                case DataColumn.DBUserName:
                case DataColumn.TargetLoginName:
                    return "nvarchar(" + length.ToString() + ")";
                case DataColumn.BinaryData:
                case DataColumn.LoginSID:
                case DataColumn.TargetLoginSID:
                    return "image";
                case DataColumn.TextData:
                    return "ntext";
                case DataColumn.TransactionID:
                case DataColumn.Duration:
                case DataColumn.Reads:
                case DataColumn.Writes:
                    return "bigint";
                case DataColumn.StartTime:
                case DataColumn.EndTime:
                    return "datetime";
                case DataColumn.EventClass:
                    return "decimal(10, 0)";
                case DataColumn.DatabaseID:
                case DataColumn.ClientProcessID:
                case DataColumn.SPID:
                case DataColumn.CPU:
                case DataColumn.Permissions:
                case DataColumn.Severity:
                case DataColumn.EventSubClass:
                case DataColumn.ObjectID:
                case DataColumn.Success:
                case DataColumn.IndexID:
                case DataColumn.IntegerData:
                case DataColumn.ObjectType:
                case DataColumn.NestLevel:
                case DataColumn.State:
                case DataColumn.Error:
                case DataColumn.Mode:
                case DataColumn.Handle:
                case DataColumn.ColumnPermissions:
                    return "int";
            }

            return type;
        }

        /// <summary>
        /// Unsubscribes under alock. The finally block closes an open connection and clears it even
        /// when unsubscribing threw, so a later Start subscribes and connects again.
        /// </summary>
        public void Stop()
        {
            try
            {
                lock (alock)
                {
                    _listener.DataColumnsEvent -= SaveData;
                }
            }
            catch (Exception e)
            {
                Log.Trace(e.Message);
                System.Diagnostics.Debug.WriteLine(e.Message);
            }
            finally
            {
                lock (alock)
                {
                    if ((_conn != null) && (_conn.State == ConnectionState.Open))
                        _conn.Close();
                    // A later Start subscribes and connects again.
                    _conn = null;
                }
            }
        }

        /// <summary>
        /// The getter encodes the stored string for storage. The setter stores the value as given,
        /// under alock.
        /// </summary>
        public string ConnectionStr
        {
            get
            {
                return EventUtil.GetHexForStorage(_connStr, true);
            }
            set
            {
                lock (alock)
                {
                    _connStr = value;
                }
            }
        }

        public string Database
        {
            get
            {
                return _db;
            }
            set
            {
                lock (alock)
                {
                    _db = value;
                }
            }
        }

        public string Table
        {
            get
            {
                return _table;
            }
            set
            {
                lock (alock)
                {
                    _table = value;
                }
            }
        }

        /// <summary>
        /// These ILogger members do not apply to this logger. Each getter and setter here throws.
        /// </summary>
        public string Server
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        public string To
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        public bool Enabled
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        public int Port
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        public string UID
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        public string PWD
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        public string From
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        public bool UseCredentials
        {
            get
            {
                throw new Exception("Property not supported");
            }
            set
            {
                throw new Exception("Property not supported");
            }
        }

        #endregion
        
    }
}
