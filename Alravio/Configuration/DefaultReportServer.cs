/*
 * Reads and writes the default report server's logger settings, all kept under the registry key
 * \Configuration\Loggers\Logger1: an encoded connection string in "Connect", plus plain "Database"
 * and "Table" values. Get builds a LoggerSQLServer from the current values. ConnectionString and
 * GenericConnectionString share the same stored "Connect" value. They differ only in that
 * ConnectionString adds an application name when reading.
 */
using System;
using Alravio.Listener.Logger;
using Alravio.Listener;

namespace Alravio.Configuration
{
    internal class DefaultReportServer
    {
        /// <summary>
        /// Combined with "Logger1", this puts every value of this class under one registry key.
        /// </summary>
        private static String loggersRelPath = "\\Configuration\\Loggers\\";

        /// <summary>
        /// Each call reads ConnectionString, Database and Table again from the registry, so values
        /// stored through the setters show up in the next logger built.
        /// </summary>
        internal static LoggerSQLServer Get()
        {
            return new LoggerSQLServer(null, ConnectionString, Database, Table, "Logger1");
        }

        internal static String ConnectionString
        {
            get
            {
                String connectionString = (String)Util.Registry.GetFromRegistry("Connect", loggersRelPath + "Logger1");
                // A missing value becomes "" before decoding. That empty string then reads back as
                // ";Application Name=AlravioAuditReport;".
                if (connectionString == null) connectionString = "";
                connectionString = EventUtil.GetStringFromStorage(connectionString,true);

                // Appended with a separator in front, so a stored string that lacks a trailing ";"
                // keeps its last setting. Example: "Server=a" becomes
                // "Server=a;Application Name=AlravioAuditReport;".
                if (!connectionString.Contains("Application Name=")) connectionString += ";Application Name=AlravioAuditReport;";

                return connectionString;
            }
            set
            {
                // Writes the value exactly as given, so the application name added by the getter
                // is stored only if the caller passes it back.
                Util.Registry.StoreInRegistry("Connect", EventUtil.GetHexForStorage(value, true), loggersRelPath + "Logger1");
            }
        }

        /// <summary>
        /// Returns the stored "Connect" string without the application name added, for callers that
        /// need it as stored.
        /// </summary>
        internal static String GenericConnectionString
        {
            get
            {
                String connectionString = (String)Util.Registry.GetFromRegistry("Connect", loggersRelPath + "Logger1");
                if (connectionString == null) connectionString = "";
                connectionString = EventUtil.GetStringFromStorage(connectionString,true);

                return connectionString;
            }
            set
            {
                Util.Registry.StoreInRegistry("Connect", EventUtil.GetHexForStorage(value,true), loggersRelPath + "Logger1");
            }
        }


        public static String Database
        {
            get
            {
                String database = (String)Util.Registry.GetFromRegistry("Database", loggersRelPath + "Logger1");
                // A missing value reads as "", so callers never get null.
                if (database == null) database = "";

                return database;
            }
            set
            {
                Util.Registry.StoreInRegistry("Database", value, loggersRelPath + "Logger1");
            }
        }

        public static String Table
        {
            get
            {
                String table = (String)Util.Registry.GetFromRegistry("Table", loggersRelPath + "Logger1");
                if (table == null) table = "";

                return table;
            }
            set
            {
                Util.Registry.StoreInRegistry("Table", value, loggersRelPath + "Logger1");
            }
        }




    }
}
