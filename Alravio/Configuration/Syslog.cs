/*
 * Keeps the syslog forwarding settings in the registry. A destination shared by all listeners sits
 * under the Logger3 key, and per-listener values sit under each listener's key. Every getter reads
 * the registry again and replaces a missing or unparsable value with a default, while each setter
 * writes one value. The longer Save writes both parts plus the Type marker, Save(server, port) and
 * Get() cover the shared part alone, and Get(internalName) merges both into a LoggerSyslog.
 */
using System;
using Alravio.Util;
using Alravio.Debug;
using Alravio.Listener;
using Alravio.Listener.Logger;

namespace Alravio.Configuration
{
    /// <summary>
    /// Server and port are shared by all listeners under Logger3. Enabled state, message, template,
    /// facility and severity are stored per listener.
    /// </summary>
    internal class Syslog
    {
        private static String syslogPath = "\\Configuration\\Loggers\\";
        private static String listenersRelPath = "\\Configuration\\Listeners\\";
        /// <summary>
        /// Used by every shared path in this class, so changing it moves all shared values
        /// together.
        /// </summary>
        private const String loggerKey = "Logger3";

        /// <summary>
        /// The shared server and port are written first, so saving for one listener changes the
        /// destination for every listener.
        /// </summary>
        internal static void Save(String listenerInternalName, String server, int port, bool enabled, String customMessage, String template, Listener.Logger.LoggerSyslog.Facility facility, Listener.Logger.LoggerSyslog.Severity severity)
        {
            Server = server;
            Port = port;
            SetEnabled(listenerInternalName, enabled);
            SetCustomMessage(listenerInternalName, customMessage);
            SetTemplate(listenerInternalName, template);
            SetFacility(listenerInternalName, facility);
            SetSeverity(listenerInternalName, severity);

            // Marks Logger3 as type 3, the Type property.
            Util.Registry.StoreInRegistry("Type", Type.ToString(), syslogPath + loggerKey);
        }

        /// <summary>
        /// Updates only the shared destination and the Type marker, and leaves every listener's
        /// settings as they are.
        /// </summary>
        internal static void Save(String server, int port)
        {
            Server = server;
            Port = port;

            Util.Registry.StoreInRegistry("Type", Type.ToString(), syslogPath + loggerKey);
        }

        internal static LoggerSyslog Get(String internalName)
        {
            // Seven registry reads per call: server and port from the shared key, then template,
            // facility, severity, enabled flag and custom message from the listener's key.
            return new LoggerSyslog(null, Server, Port, GetTemplate(internalName), GetFacility(internalName), GetSeverity(internalName), IsEnabled(internalName), GetCustomMessage(internalName), loggerKey);
        }
        internal static LoggerSyslog Get()
        {
            // Builds a logger from the shared destination alone, through a shorter constructor
            // that takes no per-listener values.
            return new LoggerSyslog(null, Server, Port, loggerKey);
        }

        internal static int Type
        {
            get { return (int)LoggerType.Syslog; }
        }
        /// <summary>
        /// Defaults to 514 when the value is missing or is not a valid integer; the parse error is
        /// only traced.
        /// </summary>
        internal static int Port
        {
            get
            {
                String port = (String)Util.Registry.GetFromRegistry("Port", syslogPath + loggerKey);
                if (port == null) port = "514";

                // Example: a stored "5514" gives 5514, while "" or "abc" makes Convert.ToInt32
                // throw and the getter returns 514.
                int val = 514;
                try
                {
                    val = Convert.ToInt32(port);
                }
                catch (Exception err)
                {
                    Log.Trace(err.Message);
                }

                return val;
            }
            set
            {
                Util.Registry.StoreInRegistry("Port", value.ToString(), syslogPath + loggerKey);
            }
        }

        /// <summary>
        /// A missing value reads as disabled.
        /// </summary>
        internal static bool IsEnabled(String internalName)
        {
            String val = (String)Util.Registry.GetFromRegistry("SyslogEnabled", listenersRelPath + internalName);
            if (val == null) val = "";

            // Setters store bool.ToString output, "True" or "False", which is why the stored text
            // is lowered before the comparison.
            return val.ToLower() == "true";
        }

        internal static void SetEnabled(String internalName,bool enabled)
        {
            Util.Registry.StoreInRegistry("SyslogEnabled", enabled.ToString(), listenersRelPath + internalName);
        }

        internal static String Server
        {
            get
            {
                String val = (String)Util.Registry.GetFromRegistry("Server", syslogPath + loggerKey);
                if (val == null) val = "";

                return val;
            }
            set
            {
                Util.Registry.StoreInRegistry("Server", value, syslogPath + loggerKey);
            }
        }

        // Template

        internal static String GetCustomMessage(String internalName)
        {
            // The custom message and the template are separate values, and both read as "" when
            // missing.
            String val = (String)Util.Registry.GetFromRegistry("SyslogCustomMsg", listenersRelPath + internalName);
            if (val == null) val = "";

            return val;
        }
        internal static void SetCustomMessage(String internalName, String message)
        {
            Util.Registry.StoreInRegistry("SyslogCustomMsg", message, listenersRelPath + internalName);
        }

        internal static String GetTemplate(String internalName)
        {
            String val = (String)Util.Registry.GetFromRegistry("SyslogTemplate", listenersRelPath + internalName);
            if (val == null) val = "";

            return val;
        }
        internal static void SetTemplate(String internalName, String template)
        {
            Util.Registry.StoreInRegistry("SyslogTemplate", template, listenersRelPath + internalName);
        }


        // Facility
        internal static LoggerSyslog.Facility GetFacility(String internalName)
        {
            String val = (String)Util.Registry.GetFromRegistry("Facility", listenersRelPath + internalName);
            // A missing value is treated as "1", so it goes through the same cast as a stored
            // number.
            if (val == null) val = "1";

            // Kept only when Convert.ToInt32 throws. A number that matches no defined Facility
            // member still casts without error and is returned as it is.
            LoggerSyslog.Facility fac = LoggerSyslog.Facility.user_level_messages;
            try
            {
                fac = (LoggerSyslog.Facility)Convert.ToInt32(val);
            }
            catch (Exception err)
            {
                Log.Trace(err.Message);
            }

            return fac;
        }
        internal static void SetFacility(String internalName, LoggerSyslog.Facility facility)
        {
            // Stored as the enum's integer value, not its name, which is the form the getter
            // parses back.
            Util.Registry.StoreInRegistry("Facility", ((int)facility).ToString(), listenersRelPath + internalName);
        }


        // Severity
        internal static LoggerSyslog.Severity GetSeverity(String internalName)
        {
            String val = (String)Util.Registry.GetFromRegistry("Severity", listenersRelPath + internalName);
            // A missing value is treated as "4" and cast like a stored number, so the result is
            // whatever Severity member has value 4, not the Notice fallback below.
            if (val == null) val = "4";

            // Used only when the stored text fails to parse, such as "" or "high".
            LoggerSyslog.Severity sev = LoggerSyslog.Severity.Notice;
            try
            {
                sev = (LoggerSyslog.Severity)Convert.ToInt32(val);
            }
            catch (Exception err)
            {
                Log.Trace(err.Message);
            }

            return sev;
        }
        internal static void SetSeverity(String internalName, LoggerSyslog.Severity severity)
        {
            // Stored as an integer, like the facility, so GetSeverity can cast it back.
            Util.Registry.StoreInRegistry("Severity", ((int)severity).ToString(), listenersRelPath + internalName);
        }
    }
}
