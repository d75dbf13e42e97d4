using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Alravio.Configuration;
using Alravio.Listener;
using Alravio.Listener.Logger;
using Alravio.Listener.SQLEvents;
using Monitor = EVVAREX.Service.IDS.Monitor;
using Xunit;

namespace Alravio.Tests
{
    /// <summary>
    /// These tests drive listeners against a live server and wait on the logging table, the
    /// registry or the receivers, since events arrive on other threads.
    /// </summary>
    public class ListeningTests : StandInTests
    {
        [Fact]
        public void FailedLoginEndsAsARowInTheLoggingTable()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            Assert.Equal(1, Rows("SELECT name FROM master..sysdatabases WHERE name = 'AuditDb'").Rows.Count);
            // A stored connection string without its closing semicolon
            DefaultReportServer.ConnectionString = _sql.ConnectionString().TrimEnd(';');

            Listener.Listener l = NewListener("L1", EventClass.FailedLogin, EventClass.AuditAddLogin, EventClass.AuditChangePassword, EventClass.AuditObjectPermission);
            // The grid's values for one column: any of them
            l.EventManager.Filters.Add(new Filter("intruder%", Alravio.Listener.DataColumn.LoginName, FilterOperators.Like));
            // Two Like filters on LoginName are joined with OR, so "intruder%" or "sa" passes
            // while "other" does not.
            l.EventManager.Filters.Add(new Filter("sa", Alravio.Listener.DataColumn.LoginName, FilterOperators.Like));
            l.LoggerManager.Add(DefaultReportServer.Get());
            ListenerMgr mgr = new ListenerMgr();
            mgr.Add(l);
            mgr.StartMonitoringAsynch(l);
            // The start is asynchronous, so no event is caused until the listener reports
            // Listening.
            WaitFor(() => l.State == Listener.Listener.ListenerState.Listening);

            FailLogin("intruder");
            FailLogin("other");
            using (SqlConnection c = new SqlConnection(_sql.ConnectionString()))
            {
                c.Open();
                new SqlCommand("CREATE LOGIN bob WITH PASSWORD = 'Bob1'", c).ExecuteNonQuery();
                new SqlCommand("ALTER LOGIN bob WITH PASSWORD = 'Bob2'", c).ExecuteNonQuery();
                new SqlCommand("SELECT  LoginName FROM AuditDb..LogData   WHERE LoginName = 'bob'", c).ExecuteNonQuery();
            }
            FailLogin("intruder2");
            // Event classes 104 and 107 are the CREATE LOGIN and ALTER LOGIN on bob.
            WaitFor(() => Rows("SELECT TargetLoginName FROM AuditDb..LogData WHERE EventClass IN (104, 107) AND TargetLoginName = 'bob'").Rows.Count == 2);
            WaitFor(() => Rows("SELECT RowNumber FROM AuditDb..LogData").Rows.Count == 4);
            // An object access carries its statement as sent
            Assert.Equal("SELECT  LoginName FROM AuditDb..LogData   WHERE LoginName = 'bob'", Rows("SELECT TextData FROM AuditDb..LogData WHERE EventClass = 114").Rows[0][0]);
            // Ordered by RowNumber, the first row is the first failed login: class 20, Success 0.
            DataRow row = Rows("SELECT * FROM AuditDb..LogData (NOLOCK) ORDER BY RowNumber").Rows[0];
            Assert.Equal(20, row["EventClass"]);
            Assert.Equal("intruder", row["LoginName"]);
            Assert.Equal("Login failed for user 'intruder'.", row["TextData"]);
            Assert.Equal(0, row["Success"]);
            Assert.IsType<DateTime>(row["StartTime"]);

            // The state has to be back to Closed before the same listener is started again below.
            mgr.StopMonitoring();
            WaitFor(() => l.State == Listener.Listener.ListenerState.Closed);

            // Started again, it logs again
            mgr.StartMonitoringAsynch(l);
            WaitFor(() => l.State == Listener.Listener.ListenerState.Listening);
            FailLogin("intruder3");
            // The row is awaited only after the stop: an event caught before stopping still
            // reaches the table.
            mgr.StopMonitoring();
            WaitFor(() => Rows("SELECT RowNumber FROM AuditDb..LogData WHERE LoginName = 'intruder3'").Rows.Count == 1);
        }

        /// <summary>
        /// Adds the loggers as FormConfigure does, saves the listener through Storage and gives
        /// its internal name.
        /// </summary>
        static string Save(Listener.Listener l)
        {
            l.LoggerManager.Add(DefaultReportServer.Get());
            if (SMTP.SMTPAddress != "")
            {
                LoggerSMTP mail = SMTP.Get();
                mail.Enabled = true;
                l.LoggerManager.Add(mail);
            }
            if (Alravio.Configuration.Syslog.Server != "")
            {
                LoggerSyslog sys = Alravio.Configuration.Syslog.Get();
                sys.Enabled = true;
                l.LoggerManager.Add(sys);
            }
            string internalName = Guid.NewGuid().ToString();
            Storage.SaveListenerManagerConfig(l, System.IO.Path.Combine(System.IO.Path.GetTempPath(), internalName + "_evtclass.sxp"), true, internalName, "");
            return internalName;
        }

        static string Status(string internalName)
        {
            // Each listener's status is kept in the registry under
            // Configuration\Listeners\<internal name>.
            return (string)Util.Registry.GetFromRegistry("Status", @"Configuration\Listeners\" + internalName);
        }

        static ListenerMgr Listeners(Monitor m)
        {
            // Monitor keeps its ListenerMgr in the private field _mgr, reached by reflection;
            // renaming that field breaks these tests.
            return (ListenerMgr)typeof(Monitor).GetField("_mgr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(m);
        }

        /// <summary>
        /// The service after its start: the licence check starts nothing, so the listener is
        /// started as Monitor starts it behind the check, and the command loop runs.
        /// </summary>
        static Monitor StartService(string id, string down = null)
        {
            Monitor m = new Monitor();
            m.StartListeners();
            Listener.Listener l = Listeners(m).GetListener(id);
            // StartListeners loads the listeners but leaves them Closed.
            Assert.Equal(Listener.Listener.ListenerState.Closed, l.State);
            // A listener named by down is started before the one under test.
            if (down != null) Listeners(m).StartMonitoringAsynch(Listeners(m).GetListener(down));
            Listeners(m).StartMonitoringAsynch(l);
            // UpdateListeners is the command loop; it runs on a pool thread for the rest of the
            // test.
            ThreadPool.QueueUserWorkItem(m.UpdateListeners);
            WaitFor(() => l.State == Listener.Listener.ListenerState.Listening);
            return m;
        }

        /// <summary>
        /// A posted command waits in the registry's Cmd key; once the key is empty the loop has
        /// taken it, and the half-second pause gives it time to act.
        /// </summary>
        static void Post(Alravio.Command.ICommand cmd)
        {
            cmd.Post();
            WaitFor(() => Util.Registry.GetValueNames("Cmd").Length == 0);
            Thread.Sleep(500);
        }

        [Fact]
        public void ServiceHandsAFailedLoginToEveryLogger()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            using (SmtpReceiver smtp = new SmtpReceiver())
            using (SyslogReceiver syslog = new SyslogReceiver())
            {
                // The user and password match the ones the receiver was started with.
                SMTP.Save("127.0.0.1", smtp.Port, "audit@localhost", "dba@localhost", true, "alert", "Mail1");
                Alravio.Configuration.Syslog.Save(SyslogReceiver.Address, syslog.Port);
                string internalName = Save(NewListener("Prod", EventClass.FailedLogin));
                Monitor m = StartService("Prod");
                WaitFor(() => Status(internalName) == "Listening");

                // The event in hand when the service stops reaches every logger
                FailLogin("intruder");
                // StopListeners returns with the status already written as Closed.
                m.StopListeners();
                Assert.Equal("Closed", Status(internalName));
                Assert.Single(Rows("SELECT LoginName FROM AuditDb..LogData WHERE LoginName = 'intruder'").Rows);
                WaitFor(() => smtp.Mails.Count > 0 && syslog.Count > 0);
                Assert.Contains("intruder", syslog.Messages[0]);
                // The header's time is the local time on a 24-hour clock
                DateTime stamp = DateTime.ParseExact(syslog.Messages[0].Substring(syslog.Messages[0].IndexOf('>') + 1, 15).Trim(), "MMM dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                // A minute either way allows for the time between sending and reading.
                Assert.InRange((DateTime.Now - stamp).TotalMinutes, -1, 1);
                Assert.Contains("Login Name: intruder", smtp.Mails[0]);
                Assert.Contains("Text Data: Login failed for user 'intruder'.", smtp.Mails[0]);
                Assert.Contains("X-Auth: True", smtp.Mails[0]);
                Assert.Contains("X-To: dba@localhost", smtp.Mails[0]);
                Assert.Empty(Rows("select value from ::fn_trace_getfilterinfo(" + Listeners(m).GetListener("Prod").EventManager.TraceId + ")").Rows);
            }
        }

        [Fact]
        public void ListenerThatCannotConnectLeavesTheServiceListening()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            Listener.Listener down = NewListener("Down", EventClass.FailedLogin);
            // FreePort releases the port before returning, so nothing listens there and the
            // connection fails.
            down.ServerName = "127.0.0.1," + SmtpReceiver.FreePort();
            Save(down);
            // A filter value that the server refuses
            Listener.Listener refused = NewListener("Refused", EventClass.FailedLogin);
            // The day-first value fails the server's conversion to datetime.
            refused.EventManager.Filters.Add(new Filter("31/12/2026", Alravio.Listener.DataColumn.StartTime, FilterOperators.GreaterThan));
            Save(refused);
            Save(NewListener("Prod", EventClass.FailedLogin));
            Monitor m = StartService("Prod", "Down");
            // A listener that cannot start is written to the event log and left Closed, and the
            // others carry on.
            WaitFor(() => EventLog().Contains("Listener Down could not start"));
            Assert.Equal(Listener.Listener.ListenerState.Closed, Listeners(m).GetListener("Down").State);
            Listeners(m).StartMonitoringAsynch(Listeners(m).GetListener("Refused"));
            // The log tells the server's reason
            WaitFor(() => EventLog().Contains("Listener Refused could not start: The conversion of a varchar data type to a datetime data type"));

            FailLogin("intruder");
            FailLogin("intruder2");
            WaitFor(() => Rows("SELECT LoginName FROM AuditDb..LogData WHERE LoginName = 'intruder'").Rows.Count == 1);
            m.StopListeners();
        }

        [Fact]
        public void RegexExclusionKeepsAnEventOut()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            Listener.Listener l = NewListener("Filtered", EventClass.FailedLogin);
            // The pattern matches the failed-login text "Login failed for user 'hidden'.", so that
            // event alone is dropped.
            l.EventManager.RegularExpressions.RegularExpressions.Add("user 'hidden'");
            l.EventManager.RegularExpressions.IncludeWhenMatch = false;
            l.LoggerManager.Add(DefaultReportServer.Get());
            ListenerMgr mgr = new ListenerMgr();
            mgr.Add(l);
            mgr.StartMonitoringAsynch(l);
            WaitFor(() => l.State == Listener.Listener.ListenerState.Listening);

            FailLogin("hidden");
            FailLogin("shown");
            FailLogin("last");
            WaitFor(() => Rows("SELECT LoginName FROM AuditDb..LogData WHERE LoginName = 'shown'").Rows.Count == 1);
            // "hidden" was sent before "shown", so its absence is checked only after "shown" has
            // arrived.
            Assert.Empty(Rows("SELECT LoginName FROM AuditDb..LogData WHERE LoginName = 'hidden'").Rows);
            mgr.StopMonitoring();
        }

        [Fact]
        public void QueuedCommandsTakeEffect()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            using (SmtpReceiver smtp = new SmtpReceiver())
            using (SyslogReceiver syslog = new SyslogReceiver())
            using (SyslogReceiver syslog2 = new SyslogReceiver())
            {
                SMTP.Save("127.0.0.1", smtp.Port, "audit@localhost", "dba@localhost", true, "alert", "Mail1");
                Alravio.Configuration.Syslog.Save(SyslogReceiver.Address, syslog.Port);
                string internalName = Save(NewListener("Prod", EventClass.FailedLogin));
                Monitor m = StartService("Prod");
                Listener.Listener l = Listeners(m).GetListener("Prod");

                // Each setting is saved before the command that makes the running service take it
                // up.
                SMTP.Save("127.0.0.1", smtp.Port, "audit@localhost", "new@localhost", true, "alert", "Mail1");
                Post(new Alravio.Command.UpdateSmtp());
                Alravio.Configuration.Syslog.Save(SyslogReceiver.Address, syslog2.Port);
                Post(new Alravio.Command.UpdateSyslog());
                FailLogin("first");
                FailLogin("second");
                WaitFor(() => smtp.Mails.Count > 0 && syslog2.Count > 0);
                Assert.Contains("X-To: new@localhost", smtp.Mails[0]);
                Assert.Contains("X-Auth: True", smtp.Mails[0]);
                // The first syslog receiver got nothing, so the change took effect before the
                // first event.
                Assert.Equal(0, syslog.Count);

                // The loggers rebuilt from the configuration still get the events
                Post(new Alravio.Command.RestartLogger(internalName));
                FailLogin("third");
                WaitFor(() => Rows("SELECT LoginName FROM AuditDb..LogData WHERE LoginName = 'second'").Rows.Count == 1);
                WaitFor(() => smtp.Mails.Count > 1 && syslog2.Count > 1);

                Post(new Alravio.Command.StopListener(internalName));
                // STOP sets both the in-memory state and the registry status.
                WaitFor(() => l.State == Listener.Listener.ListenerState.Closed && Status(internalName) == "Closed");

                // START is licence-checked like the start of the service
                Post(new Alravio.Command.StartListener(internalName));
                // The licence check fails here, so START leaves the listener short of Listening
                // and logs why.
                Assert.Contains("could not start listener - expired or invalid license key: Prod", EventLog());
                Assert.NotEqual(Listener.Listener.ListenerState.Listening, Listeners(m).GetListener("Prod").State);

                string second = Save(NewListener("Second", EventClass.FailedLogin));
                // ADD loads the saved listener into the running service's manager.
                Post(new Alravio.Command.AddListener(second));
                Listener.Listener running = Listeners(m).GetListener("Second");
                Assert.NotNull(running);

                // START on a listening listener stops it first
                Listeners(m).StartMonitoringAsynch(running);
                WaitFor(() => running.State == Listener.Listener.ListenerState.Listening);
                new Alravio.Command.StartListener(second).Post();
                WaitFor(() => EventLog().Contains("could not start listener - expired or invalid license key: Second"));
                WaitFor(() => running.State == Listener.Listener.ListenerState.Closed);

                // Commands are stored hex-encoded as verb|listener: "zz" is not valid hex, and
                // XXXXX is no verb; both are taken off the queue and logged as errors.
                Util.Registry.StoreInRegistry("bad", "zz", "Cmd");
                Util.Registry.StoreInRegistry("unknown", Listener.EventUtil.GetHexForStorage("XXXXX|Prod", true), "Cmd");
                WaitFor(() => Util.Registry.GetValueNames("Cmd").Length == 0);
                // The pause gives the loop time to write its errors after taking the values.
                Thread.Sleep(2500);
                Assert.Contains("CM001 - ERROR", EventLog());
                Assert.Contains("MT002 - ERROR", EventLog());
                m.StopListeners();
            }
        }

        [Fact]
        public void ServiceInItsOwnProcessTakesCommandsInTheOrderPosted()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            string queue = Save(NewListener("Queue", EventClass.FailedLogin));
            string exe = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlravioIDSWS.exe");
            // Started as a separate process, so the commands travel through the registry queue
            // from one process to another.
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("mono", "\"" + exe + "\" -c");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            using (System.Diagnostics.Process service = System.Diagnostics.Process.Start(psi))
            {
                // The finally kills the service even when a check fails, so it cannot go on taking
                // commands meant for later tests.
                try
                {
                    // Past its start, when the queue has been cleared
                    WaitFor(() => Status(queue) == "Closed");
                    // Posted as the console posts them
                    string second = Save(NewListener("Queue2", EventClass.FailedLogin));
                    new Alravio.Command.AddListener(second).Post();
                    new Alravio.Command.StopListener(queue).Post();
                    new Alravio.Command.StartListener(queue).Post();
                    new Alravio.Command.RestartLogger(queue).Post();
                    // The line each command writes to the event log, in the order the commands
                    // were posted.
                    string[] taken = {
                        "successfully added listener: Queue2", "Stopped Successfully: Queue",
                        "could not start listener - expired or invalid license key: Queue", "Listener Logging Successfully Modified: Queue" };
                    // The last line is written only once all four commands have been taken.
                    WaitFor(() => EventLog().Contains(taken[3]));
                    string log = EventLog();
                    // Each earlier line's index must fall in 0..(later index - 1); a missing line
                    // gives -1, which also fails the range.
                    for (int i = 1; i < taken.Length; i++)
                        Assert.InRange(log.IndexOf(taken[i - 1]), 0, log.IndexOf(taken[i]) - 1);
                }
                finally { service.Kill(); }
            }
        }

        [Fact]
        public void TraceLeftTracingIsListedAndKilled()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            string internalName = Save(NewListener("Prod", EventClass.FailedLogin));
            Monitor m = StartService("Prod");
            int traceId = Listeners(m).GetListener("Prod").EventManager.TraceId;

            // The server refuses the listener's login, so the service stops without stopping
            // the trace
            Rows("ALTER LOGIN sa WITH PASSWORD = 'Changed1'");
            m.StopListeners();
            // The trace was never stopped, so the status stays Tracing.
            Assert.Equal("Tracing", Status(internalName));
            // With LastUpdate five minutes old, RunawayTraces lists the trace that was left
            // running.
            Util.Registry.StoreInRegistry("LastUpdate", DateTime.Now.AddMinutes(-5).ToString());
            string[] runaway = RunawayTraces.List;
            Assert.Single(runaway);

            using (SqlConnection c = new SqlConnection(_sql.ConnectionString("sa", "Changed1")))
            {
                c.Open();
                // The old sa password is put back so that the window can connect.
                new SqlCommand("ALTER LOGIN sa WITH PASSWORD = 'Secret1'", c).ExecuteNonQuery();
            }
            // The console's Running Traces window kills it, from a process with connection pools
            // of its own
            SqlConnection.ClearAllPools();
            Alravio.UI.RunningTraces window = new Alravio.UI.RunningTraces();
            window.Show();
            Ui.Get<System.Windows.Forms.ListBox>(window, "listBoxTraces").SelectedIndex = 0;
            Ui.Click(window, "buttonKill_Click");
            Assert.Empty(Ui.Get<System.Windows.Forms.ListBox>(window, "listBoxTraces").Items);
            window.Close();
            Assert.Empty(RunawayTraces.List);
            Assert.Empty(Rows("select value from ::fn_trace_getfilterinfo(" + traceId + ")").Rows);
        }
    }
}
