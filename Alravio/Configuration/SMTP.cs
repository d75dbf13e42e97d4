/*
 * Reads and writes the mail alert settings in the registry. Server, port, sender, recipient and
 * credentials are shared under the Logger2 key, while the enabled flag, important flag and subject
 * sit under each listener's own key. Every getter reads the registry again and turns a missing
 * value into a default, so nothing is cached. The two Save and two Get overloads follow the same
 * split, and Get(internalName) merges the shared values with one listener's flags into a
 * LoggerSMTP.
 */
using System;
using Alravio.Util;
using Alravio.Debug;
using Alravio.Listener;
using Alravio.Listener.Logger;

namespace Alravio.Configuration
{
    /// <summary>
    /// Mail server settings are shared under Logger2. Enabled, important and subject are stored per
    /// listener.
    /// </summary>
    internal class SMTP
    {
        /// <summary>
        /// Shared values sit under this path plus "Logger2". That key name is repeated as a literal
        /// in each accessor, so every copy must change together.
        /// </summary>
        private static String smtpPath = "\\Configuration\\Loggers\\";
        /// <summary>
        /// Per-listener values sit under this path plus the listener's internal name, which callers
        /// must pass instead of the listener ID.
        /// </summary>
        private static String listenersRelPath = "\\Configuration\\Listeners\\";

        /// <summary>
        /// Writes the shared settings only; the per-listener flags are written by the other Save
        /// overload.
        /// </summary>
        internal static void Save(String server, int port, String from, String to, bool useCredentials, String uid, String pwd)
        {
            // Each setter writes its own registry value at once with no rollback, so an exception
            // part way through leaves the earlier values stored.
            SMTPAddress = server;
            Port = port;
            SMTPTo = to;
            UseCredentials = useCredentials;
            SMTPUserId = uid;
            SMTPPassword = pwd;
            SMTPFrom = from;
            // Records the logger type beside the settings, as the integer value of LoggerType.SMTP
            // taken from the Type property.
            Util.Registry.StoreInRegistry("Type", Type.ToString(), smtpPath + "Logger2");
        }

        /// <summary>
        /// Writes only the three per-listener values and leaves the shared mail server settings
        /// untouched.
        /// </summary>
        internal static void Save(String internalName, bool enabled, bool important, String subject)
        {
            SetEnabled(internalName, enabled);
            SetIsImportant(internalName, important);
            SetSubject(internalName, subject);
        }

        /// <summary>
        /// This builds a logger with enabled and important false and an empty subject, so it is
        /// used for the shared settings rather than for a listener.
        /// </summary>
        internal static LoggerSMTP Get()
        {
            return new LoggerSMTP(null, SMTPAddress, Port, SMTPFrom, SMTPTo, false, UseCredentials, SMTPUserId, SMTPPassword, false, "", "Logger2");
        }
        internal static LoggerSMTP Get(String internalName)
        {
            // Each argument is a separate registry read: seven from the shared key and three from
            // the listener's key.
            return new LoggerSMTP(null, SMTPAddress, Port, SMTPFrom, SMTPTo, GetEnabled(internalName), UseCredentials, SMTPUserId, SMTPPassword, GetIsImportant(internalName), GetSubject(internalName), "Logger2");
        }
        internal static int Type
        {
            // Fixed and never read from the registry; the first Save writes it out so the Logger2
            // entry carries its type.
            get { return (int)LoggerType.SMTP; }
        }

        /// <summary>
        /// Defaults to 25 when the value is missing or not numeric.
        /// </summary>
        internal static int Port
        {
            get
            {
                String port = (String)Util.Registry.GetFromRegistry("Port", smtpPath+ "Logger2");
                if (port == null) port = "25";

                // Convert.ToInt32 throws on "" or "25a" and on numbers beyond the int range, and
                // val then keeps 25. Example: a stored "587" gives 587, a stored "" gives 25.
                int val = 25;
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
                // No range check: a zero or negative port is stored as given.
                Util.Registry.StoreInRegistry("Port", value.ToString(), smtpPath + "Logger2");
            }
        }

        internal static bool GetEnabled(String internalName)
        {
            String val = (String)Util.Registry.GetFromRegistry("SMTPEnabled", listenersRelPath + internalName);
            if (val == null) val = "";

            // bool.ToString writes "True" or "False", so the stored text is lowered before the
            // comparison; a missing value becomes "" and reads as false.
            return val.ToLower() == "true";
        }

        internal static void SetEnabled(String internalName,bool enabled)
        {
            Util.Registry.StoreInRegistry("SMTPEnabled", enabled.ToString(), listenersRelPath + internalName);
        }


        internal static bool GetIsImportant(String internalName)
        {
            String val = (String)Util.Registry.GetFromRegistry("SMTPImportant", listenersRelPath + internalName);
            if (val == null) val = "";

            return val.ToLower() == "true";
        }

        internal static void SetIsImportant(String internalName,bool important)
        {
            Util.Registry.StoreInRegistry("SMTPImportant", important.ToString(), listenersRelPath + internalName);
        }

        internal static String GetSubject(String internalName)
        {
            String val = (String)Util.Registry.GetFromRegistry("SMTPSubject", listenersRelPath + internalName);
            if (val == null) val = "";

            return val;
        }

        internal static void SetSubject(String internalName, String subject)
        {
            Util.Registry.StoreInRegistry("SMTPSubject", subject, listenersRelPath + internalName);
        }

        internal static bool UseCredentials
        {
            get
            {
                String useCredentials = (String)Util.Registry.GetFromRegistry("UseCredentials", smtpPath + "Logger2");
                if (useCredentials == null) useCredentials = "";

                // Only "true" in any letter case turns credentials on; "1" or "yes" read as false.
                return useCredentials.ToLower() == "true";
            }
            set
            {
                Util.Registry.StoreInRegistry("UseCredentials", value.ToString(), smtpPath + "Logger2");
            }
        }

        internal static String SMTPFrom
        {
            get
            {
                String from = (String)Util.Registry.GetFromRegistry("FROM", smtpPath + "Logger2");
                if (from == null) from = "";

                return from;
            }
            set
            {
                Util.Registry.StoreInRegistry("FROM", value, smtpPath + "Logger2");
            }
        }

        internal static String SMTPUserId
        {
            get
            {
                // Unlike the password, the user name is stored and read as plain text.
                String uid = (String)Util.Registry.GetFromRegistry("UID", smtpPath + "Logger2");
                if (uid == null) uid = "";

                return uid;
            }
            set
            {
                Util.Registry.StoreInRegistry("UID", value, smtpPath + "Logger2");
            }
        }

        /// <summary>
        /// Stored in the same hex form as the server passwords. A missing value becomes "" before
        /// it is decoded.
        /// </summary>
        internal static String SMTPPassword
        {
            get
            {
                String pwd = (String)Util.Registry.GetFromRegistry("PWD", smtpPath + "Logger2");
                if (pwd == null) pwd = "";
                // Uses the same true flag that the setter passes to GetHexForStorage; the two must
                // match for the value to read back unchanged.
                pwd = EventUtil.GetStringFromStorage(pwd,true);

                return pwd;
            }
            set
            {
                Util.Registry.StoreInRegistry("PWD", EventUtil.GetHexForStorage(value,true), smtpPath + "Logger2");
            }
        }


        /// <summary>
        /// Stored as plain text, unlike the password.
        /// </summary>
        internal static String SMTPAddress
        {
            get
            {
                String smtp = (String)Util.Registry.GetFromRegistry("SMTP", smtpPath + "Logger2");
                if (smtp == null) smtp = "";

                return smtp;
            }
            set
            {
                Util.Registry.StoreInRegistry("SMTP", value, smtpPath + "Logger2");
            }
        }

        internal static String SMTPTo
        {
            get
            {
                String to = (String)Util.Registry.GetFromRegistry("TO", smtpPath + "Logger2");
                if (to == null) to = "";

                return to;
            }
            set
            {
                Util.Registry.StoreInRegistry("TO", value, smtpPath + "Logger2");
            }
        }
    }
}
