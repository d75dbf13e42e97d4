using System;
using Alravio.Debug;
using Alravio.Listener;
using Alravio.Listener.Logger;

namespace Alravio.Configuration
{
    /// <summary>
    /// Listener settings, one registry subkey per listener under Listeners named by its internal
    /// name, with its events and filters in a template file; and the licence key.
    /// </summary>
    public static class Storage
    {
        /// <summary>
        /// Ends with a backslash, so an internal name appended to it gives the listener's key path.
        /// </summary>
        private static String listenersRelPath = "\\Configuration\\Listeners\\";

        /// <summary>
        /// Every stored listener, freshly built, with its event manager and loggers.
        /// </summary>
        public static ListenerMgr GetListenerManagerFromConfig()
        {
            ListenerMgr mgr = new ListenerMgr();
            // A subkey with no ID value reads as "" and is skipped, so it never becomes a
            // listener.
            foreach (String internalName in InternalNames)
            {
                String path = listenersRelPath + internalName;
                String id = GetIDFromInternalName(internalName);
                if (id == "") continue;

                // Server, UID and PWD are decoded with the same flag SaveListenerManagerConfig
                // encodes them with. SSPI is true only for "true" in any case, which matches the
                // "True" that bool.ToString() writes. A missing value reads as false.
                Listener.Listener l = new Listener.Listener(
                    EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("Server", path), true),
                    EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("UID", path), true),
                    EventUtil.GetStringFromStorage((String)Util.Registry.GetFromRegistry("PWD", path), true),
                    "true" == ((String)Util.Registry.GetFromRegistry("SSPI", path) ?? "").ToLower(),
                    id);
                l.ExternalAssembly = ExternalAssembly.GetAssemblyName(internalName);

                // With no Template value, or when the file is gone, the event manager keeps the
                // template it was built with.
                String templateFile = (String)Util.Registry.GetFromRegistry("Template", path);
                if (templateFile != null && System.IO.File.Exists(templateFile))
                    l.EventManager.Template = Template.Open(templateFile);

                // Every listener logs to the default report server. SMTP and syslog loggers are
                // added only when a global SMTP address or syslog server is set.
                l.LoggerManager.Add(DefaultReportServer.Get());
                if (SMTP.SMTPAddress != "") l.LoggerManager.Add(SMTP.Get(internalName));
                if (Syslog.Server != "") l.LoggerManager.Add(Syslog.Get(internalName));

                mgr.Add(l);
            }
            return mgr;
        }

        /// <summary>
        /// Writes the listener, its loggers' settings and its template file.
        /// </summary>
        public static void SaveListenerManagerConfig(Listener.Listener listener, String templateFile, bool isActive, String internalName, String serverGuid)
        {
            String path = listenersRelPath + internalName;
            // The ID is stored as plain text. The server name, login and password are stored
            // encoded and decoded again on load.
            Util.Registry.StoreInRegistry("ID", listener.ID, path);
            Util.Registry.StoreInRegistry("Server", EventUtil.GetHexForStorage(listener.ServerName, true), path);
            Util.Registry.StoreInRegistry("UID", EventUtil.GetHexForStorage(listener.UID, true), path);
            Util.Registry.StoreInRegistry("PWD", EventUtil.GetHexForStorage(listener.PWD, true), path);
            Util.Registry.StoreInRegistry("SSPI", listener.UseSSPI.ToString(), path);
            Util.Registry.StoreInRegistry("Active", isActive ? "1" : "0", path);
            Util.Registry.StoreInRegistry("ConnGuid", serverGuid ?? "", path);
            Util.Registry.StoreInRegistry("Template", templateFile, path);
            // A new listener has no status yet; the service and the console read "" as that.
            if (Util.Registry.GetFromRegistry("Status", path) == null)
            {
                Util.Registry.StoreInRegistry("Status", "", path);
                Util.Registry.StoreInRegistry("LastUpdate", "", path);
            }
            ExternalAssembly.Save(internalName, listener.ExternalAssembly);

            // Only SMTP and syslog logger settings are written. Other logger types have no
            // per-listener settings here.
            foreach (ILogger log in listener.LoggerManager.LoggersCollection)
            {
                if (log.LogType == LoggerType.SMTP)
                {
                    LoggerSMTP smtp = (LoggerSMTP)log;
                    SMTP.Save(internalName, smtp.Enabled, smtp.Important, smtp.Subject);
                }
                else if (log.LogType == LoggerType.Syslog)
                {
                    LoggerSyslog syslog = (LoggerSyslog)log;
                    Syslog.Save(internalName, syslog.Server, syslog.Port, syslog.Enabled, syslog.CustomMessage, syslog.Template, syslog.SyslogFacility, syslog.SyslogSeverity);
                }
            }

            // The template is written to the same path that was stored under "Template", so the
            // next load finds it.
            Template.Save(templateFile, listener.EventManager.Template);
        }

        private static String[] InternalNames
        {
            get
            {
                // Read from the registry on every access, so each lookup sees keys added or
                // removed since the last one.
                return Util.Registry.GetSubKeyNames(listenersRelPath);
            }
        }

        /// <summary>
        /// "" when no listener has this ID; IDs compare case-insensitively, as ListenerMgr does.
        /// </summary>
        public static String GetInternalNameFromID(String id)
        {
            // Every listener key is read until a match. When two keys share an ID, the first one
            // enumerated wins.
            foreach (String internalName in InternalNames)
                if (String.Equals(GetIDFromInternalName(internalName), id, StringComparison.OrdinalIgnoreCase))
                    return internalName;
            return "";
        }

        public static String GetIDFromInternalName(String internalName)
        {
            return (String)Util.Registry.GetFromRegistry("ID", listenersRelPath + internalName) ?? "";
        }

        public static bool IsActive(Listener.Listener listener)
        {
            return IsActive(GetInternalNameFromID(listener.ID));
        }

        public static bool IsActive(String internalName)
        {
            // Only the exact text "1" counts as active. An unknown ID gives "" and therefore
            // false.
            return internalName != "" && "1" == (String)Util.Registry.GetFromRegistry("Active", listenersRelPath + internalName);
        }

        public static void Activate(Listener.Listener listener)
        {
            Activate(GetInternalNameFromID(listener.ID));
        }

        public static void Activate(String internalName)
        {
            Util.Registry.StoreInRegistry("Active", "1", listenersRelPath + internalName);
        }

        public static void Deactivate(Listener.Listener listener)
        {
            Util.Registry.StoreInRegistry("Active", "0", listenersRelPath + GetInternalNameFromID(listener.ID));
        }

        /// <summary>
        /// Removes the listener's key and its template file.
        /// </summary>
        public static void Delete(Listener.Listener listener)
        {
            String internalName = GetInternalNameFromID(listener.ID);
            // An unknown listener leaves both the registry and the file system untouched.
            if (internalName == "") return;
            String templateFile = (String)Util.Registry.GetFromRegistry("Template", listenersRelPath + internalName);
            // The file is removed first because its path is read from the key that is deleted
            // next.
            if (templateFile != null && System.IO.File.Exists(templateFile)) System.IO.File.Delete(templateFile);
            Util.Registry.DeleteSubKeyTree(internalName, listenersRelPath);
        }

        /// <summary>
        /// How often, in milliseconds, the event views poll the logging database.
        /// </summary>
        public static double RefreshRate
        {
            get
            {
                String rate = (String)Util.Registry.GetFromRegistry("RefreshRate", "\\Configuration\\");
                // With no value, the rate is 5000 ms. The text is parsed with the current culture,
                // and text that is not a number throws.
                return rate == null ? 5000 : Convert.ToDouble(rate);
            }
        }

        /// <summary>
        /// True until a logging database has been set up.
        /// </summary>
        public static bool FirstTimeUse
        {
            // Decided only by whether a database name is stored. The connection string is not
            // consulted.
            get { return DefaultReportServer.Database == ""; }
        }

        #region Licence

        /// <summary>
        /// The key that the registration dialog stored; "" when none.
        /// </summary>
        public static String LicenseKey
        {
            // Stored without a subkey path, apart from the Configuration and Listeners keys.
            get { return (String)Util.Registry.GetFromRegistry("LicenseKey") ?? ""; }
            set { Util.Registry.StoreInRegistry("LicenseKey", value); }
        }

        /// <summary>
        /// No key format is known here, so no key is valid.
        /// </summary>
        public static bool IsValidLicenseKey(String key)
        {
            return false;
        }

        public static bool IsTemporaryLicenseKey
        {
            // True whenever IsValidLicenseKey rejects the stored key, including when no key is
            // stored.
            get { return !IsValidLicenseKey(LicenseKey); }
        }

        public static int ConcurrentLicenses(String key)
        {
            return 0;
        }

        public static int DaysLeft
        {
            get { return 0; }
        }

        #endregion
    }
}
