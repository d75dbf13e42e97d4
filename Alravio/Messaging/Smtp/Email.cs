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
        /// Thread-start entry point: parameters must be an ArrayList of exactly eleven items in the
        /// order of the overload below, or a cast throws here, outside the try.
        /// </summary>
        internal static void Send(object parameters)
        {
            Email.Send((string)((ArrayList)parameters)[0], (int)((ArrayList)parameters)[1], (string)((ArrayList)parameters)[2],
                            (string)((ArrayList)parameters)[3], (bool)((ArrayList)parameters)[4], (string)((ArrayList)parameters)[5],
                            (string)((ArrayList)parameters)[6], (string)((ArrayList)parameters)[7], (string)((ArrayList)parameters)[8],
                            (bool)((ArrayList)parameters)[9], (bool)((ArrayList)parameters)[10]);
        }
        internal static bool Send(string server, int port, string from, string to, bool useCredentials, string uid, string pwd, string subject, string body, bool silenceExceptions, bool Important)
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
                if (Important)
                    mailMsg.Priority = MailPriority.High;

                // Empty pieces from doubled or trailing semicolons are skipped, so "a@x;;b@x;"
                // yields two recipients.
                string[] toAccounts = to.Split(';');
                foreach (string account in toAccounts)
                    if (account != null && account != "")
                        mailMsg.To.Add(account);

                if (useCredentials)
                {
                    NetworkCredential mailAuthenication = null;
                    // The match ignores case, so "[network_service]" also selects the process
                    // account; uid must not be null when useCredentials is true.
                    if (uid.ToUpper() == "[NETWORK_SERVICE]")
                    {
                        mailClient.UseDefaultCredentials = true;
                    }
                    else
                    {
                        mailAuthenication = new NetworkCredential(uid, pwd);
                        mailClient.UseDefaultCredentials = false;
                        mailClient.Credentials = mailAuthenication;
                    }
                }
                mailClient.Send(mailMsg);

            }
            catch (Exception e2)
            {
                // Every failure, including a bad address or an empty recipient list, ends here and
                // returns false; silenceExceptions only chooses between the full error log and a
                // one-line trace.
                if (!silenceExceptions)
                    Alravio.Debug.Log.LogError(e2.Message + Environment.NewLine + (e2.InnerException == null ? "" : e2.InnerException.Message)
                           + Environment.NewLine + e2.StackTrace, EventLogEntryType.Error);
                else
                    Alravio.Debug.Log.Trace(e2.Message);
                // The console echo happens only in an interactive session, whatever
                // silenceExceptions says.
                if (Environment.UserInteractive)
                    Console.WriteLine(" ** Error Logging smtp event: " + e2.Message);
                return false;
            }
            return true;
        }
    }
}
