/*
 * Sends diagnostic text to debugger output, trace listeners and the Windows event log. Errors and
 * messages reach all three, while connection status reaches debug output only. Event-log failures
 * are caught and passed to Trace, so they are not raised to callers.
 */
using System;
using System.Diagnostics;

namespace Alravio.Debug
{
    internal class Log
    {
        public static void LogConnection(string server, StatusCodes code, string msg)
        {
            // Any code other than Warning or Success is reported as Error, including undefined
            // enum values.
            string codeText = "Error";
            if (code == StatusCodes.Warning) codeText = "Warning";
            if (code == StatusCodes.Success) codeText = "Success";

            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + codeText + " - Connected to database " + server + ". " + msg);
        }


        public static void LogError(string msg)
        {
            LogError(msg, EventLogEntryType.Error);
        }

        private static string LastErr = "";
        private static DateTime LastErrTime = DateTime.Now;

        public static void LogError(string msg, EventLogEntryType msgType)
        {
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
            System.Diagnostics.Trace.WriteLine(msg, "ALRAVIO-ERR");
            try
            {
                // A repeat of the last logged message within five seconds skips only the event
                // log; debug and trace output above have already received it.
                if (msg == LastErr && LastErrTime.AddSeconds(5) > DateTime.Now)
                    return;

                System.Diagnostics.EventLog.WriteEntry("Contoso Events", msg, msgType);
                // This is recorded only after a successful write, so a failed write does not
                // suppress the next attempt.
                LastErr = msg;
                LastErrTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                Log.Trace(ex.Message);
                //do not want to raise error here.
            }

        }

        public static void LogMessage(string msg)
        {
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
            System.Diagnostics.Trace.WriteLine(msg, "ALRAVIO-MSG");
            try
            {
                System.Diagnostics.EventLog.WriteEntry("Contoso Events", msg, EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                Log.Trace(ex.Message);
                //do not want to raise error here.
            }

        }


        public static void Trace(string msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, "ALRAVIO-WRN");
        }

        public enum StatusCodes 
        {
            Error=0,
            Success=1,
            Warning=2
        }
    }
}
