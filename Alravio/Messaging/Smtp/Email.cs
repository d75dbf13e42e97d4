using System;
using System.Collections;
using System.Net.Mail;
using System.Net;
using System.Diagnostics;

namespace Alravio.Messaging.Smtp
{
    internal class Email
    {
 
        /// <summary>
        /// Unpacks an eleven-item ArrayList in the exact parameter order of the typed overload, so
        /// it can serve as a single-object callback such as a thread start. A missing or wrongly
        /// typed item throws here, outside the overload's try block, and the bool result is
        /// discarded.
        /// </summary>
        internal static void Send(object parameters)
        {
            ArrayList list = (ArrayList)parameters;
            Send((string)list[0], (int)list[1], (string)list[2],
                            (string)list[3], (bool)list[4], (string)list[5],
                            (string)list[6], (string)list[7], (string)list[8],
                            (bool)list[9], (bool)list[10]);
        }
        internal static bool Send(string server, int port, string from, string to, bool useCredentials, string uid, string pwd, string subject, string body, bool silenceExceptions, bool important)
        {
            try
            {
                SmtpClient mailClient = new SmtpClient(server);
                // Zero or a negative port falls back to 25.
                if (port > 0)
                    mailClient.Port = port;
                else
                    mailClient.Port = 25;

                MailMessage mailMsg = new MailMessage();
                mailMsg.Body = body;
                mailMsg.Subject = subject;
                mailMsg.From = new MailAddress(from);
                if (important)
                    mailMsg.Priority = MailPriority.High;

                string[] toAccounts = to.Split(';');
                foreach (string account in toAccounts)
                    if (account != null && account != "")
                        mailMsg.To.Add(account);

                if (useCredentials)
                {
                    // This token, matched case-insensitively, selects the process's default
                    // credentials and ignores pwd. When useCredentials is false, the client's
                    // credential settings are left untouched.
                    if (uid.ToUpper() == "[NETWORK_SERVICE]")
                    {
                        mailClient.UseDefaultCredentials = true;
                    }
                    else
                    {
                        mailClient.UseDefaultCredentials = false;
                        mailClient.Credentials = new NetworkCredential(uid, pwd);
                    }
                }
                mailClient.Send(mailMsg);

            }
            catch (Exception ex)
            {
                // Every failure, including a malformed address, lands here. A full error-log entry
                // with the inner message and stack trace is written unless silenced, otherwise
                // only a trace of the message.
                if (!silenceExceptions)
                    Alravio.Debug.Log.LogError(ex.Message + Environment.NewLine + (ex.InnerException == null ? "" : ex.InnerException.Message)
                           + Environment.NewLine + ex.StackTrace, EventLogEntryType.Error);
                else
                    Alravio.Debug.Log.Trace(ex.Message);
                // The console echo is independent of silenceExceptions.
                if (Environment.UserInteractive)
                    Console.WriteLine(" ** Error Logging smtp event: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
