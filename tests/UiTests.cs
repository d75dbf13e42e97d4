using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Alravio.Configuration;
using Alravio.Listener;
using Xunit;

namespace Alravio.Tests
{
    public class UiTests : StandInTests
    {
        /// <summary>
        /// Saves a listener that watches failed logins and logs to the default report server. Its
        /// config file sits in the temp folder and is named after a fresh GUID, which is also
        /// returned as the internal name.
        /// </summary>
        string SaveListener(string id, bool active)
        {
            Listener.Listener l = new Listener.Listener(_sql.Server, "sa", "Secret1", false, id);
            l.EventManager.AddRange(new EventClass[] { EventClass.FailedLogin }, true);
            l.LoggerManager.Add(DefaultReportServer.Get());
            string internalName = Guid.NewGuid().ToString();
            Storage.SaveListenerManagerConfig(l, System.IO.Path.Combine(System.IO.Path.GetTempPath(), internalName + "_evtclass.sxp"), active, internalName, "");
            return internalName;
        }

        int SelfAudit(SelfAuditEvents.SelfAudit evt)
        {
            // "AuditDb" has to match the database the test passed to CreateLoggingDatabase.
            return Rows("SELECT RowNumber FROM AuditDb..Alravio_S3lfAud1t WHERE EventId = " + (int)evt).Rows.Count;
        }

        [Fact]
        public void ListenerMenusStoreTheirChangeAndPostTheirCommand()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            string prod = SaveListener("Prod", false);
            // Stored status and last update make the main list show the listener as listening. It
            // was saved inactive, so the test expects "No" in the fifth column.
            Util.Registry.StoreInRegistry("Status", "Listening", @"Configuration\Listeners\" + prod);
            Util.Registry.StoreInRegistry("LastUpdate", DateTime.Now.ToString(), @"Configuration\Listeners\" + prod);
            Alravio.UI.Main m = Ui.MainBehindCheck();
            ListView list = Ui.Get<ListView>(m, "listViewNetworks");
            Assert.Equal("Prod", list.Items[0].Text);
            Assert.Equal(3, list.Items[0].ImageIndex);
            Assert.Equal("No", list.Items[0].SubItems[4].Text);

            Ui.Select(m, "Prod");
            Ui.Click(m, "activateToolStripMenuItem_Click");
            Assert.True(Storage.IsActive(prod));
            Ui.Click(m, "startListenerToolStripMenuItem3_Click");
            Ui.Click(m, "stopListenerToolStripMenuItem3_Click");
            // Only start and stop post service commands. Activate and deactivate only change the
            // stored state.
            Assert.Equal(new[] { "START|" + prod, "STOP|" + prod }, Ui.Commands().ToArray());
            Ui.Click(m, "deactivateToolStripMenuItem_Click");
            Assert.False(Storage.IsActive(prod));
            Ui.Click(m, "activateAndStartToolStripMenuItem_Click");
            Assert.True(Storage.IsActive(prod));
            // The counts include the combined activate-and-start click as well as the single
            // clicks.
            Assert.Equal(1, SelfAudit(SelfAuditEvents.SelfAudit.ListenerDectivated));
            Assert.Equal(2, SelfAudit(SelfAuditEvents.SelfAudit.ListenerActivated));
            Assert.Equal(2, SelfAudit(SelfAuditEvents.SelfAudit.ListenerStarted));
            Assert.Equal(2, SelfAudit(SelfAuditEvents.SelfAudit.ListenerStopped));
            // Emptied so that the paste's ADDLS can be checked on its own.
            Alravio.Command.Clear();

            // Copy and Paste make a second listener "Prod*" and ask the service to add it
            Ui.Click(m, "copyToolStripMenuItem1_Click");
            Ui.Click(m, "pasteToolStripMenuItem1_Click");
            string copy = Storage.GetInternalNameFromID("Prod*");
            Assert.NotEqual("", copy);
            Assert.Equal(new[] { "ADDLS|" + copy }, Ui.Commands().ToArray());
            Assert.Equal(2, list.Items.Count);

            // Delete asks first
            Ui.Select(m, "Prod*");
            // The answer is queued before the click because the confirm box is modal.
            Ui.Answer("Confirm", DialogResult.Yes);
            Ui.Click(m, "deleteToolStripMenuItem_Click_1");
            Assert.Equal("", Storage.GetInternalNameFromID("Prod*"));
            Assert.Equal(1, SelfAudit(SelfAuditEvents.SelfAudit.ListenerDeleted));
            Assert.Single(list.Items);
            Ui.Done(m);
        }

        static void SetEvents(Alravio.UI.FormConfigure f, bool failedLogins)
        {
            // Unchecks every other event box, so at most failed logins stay selected.
            foreach (string box in new[] { "checkBoxAuditObjectPermission", "checkBoxAuditChangePwdEvt", "checkBoxAddLogin", "checkBoxRPCCompleted",
                "checkBoxSPStmtCompleted", "checkBoxSQLBatchCompleted", "checkBoxSQLStmtCompleted", "checkBoxSuccessfulLogins" })
                Ui.Get<CheckBox>(f, box).Checked = false;
            Ui.Get<CheckBox>(f, "checkBoxFailedLogins").Checked = failedLogins;
        }

        /// <summary>
        /// Returns the filter grid row whose first cell names the column, or null if there is none.
        /// </summary>
        static DataGridViewRow FilterRow(Alravio.UI.FormConfigure f, string column)
        {
            foreach (DataGridViewRow row in Ui.Get<DataGridView>(f, "dataGridView1").Rows)
                if ((string)row.Cells[0].Value == column) return row;
            return null;
        }

        [Fact]
        public void FormConfigureSavesANewListenerAndShowsItAgain()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            PredefinedServers.ServerDef server = new PredefinedServers.ServerDef();
            server.ServerName = _sql.Server;
            server.UID = "sa";
            server.PWD = "Secret1";
            PredefinedServers.Add(server);
            // SMTP and Syslog are set up before the form opens. The new listener gets SMTP alerts,
            // while Syslog is only switched on later from Edit.
            SMTP.Save("127.0.0.1", 2525, "audit@localhost", "dba@localhost", false, "", "");
            Alravio.Configuration.Syslog.Save("127.0.0.2", 5514);
            Alravio.UI.Main m = Ui.MainBehindCheck();

            string problems = null, plugInError = null;
            Ui.When<Alravio.UI.FormConfigure>(f =>
            {
                SetEvents(f, false);
                // An empty name, no server and no events should yield all three problems, in the
                // order asserted below.
                Ui.Get<TextBox>(f, "textBoxName").Text = "";
                Ui.Call(f, "get_IsValid");
                problems = Ui.Get<string>(f, "_lastError");

                Ui.Get<TextBox>(f, "textBoxName").Text = "New1";
                Ui.Get<ComboBox>(f, "comboBoxServer").SelectedIndex = 0;
                SetEvents(f, true);
                // "sa;bob" becomes two login filters. The edit form shows them again as "sa;bob;".
                FilterRow(f, "LoginName").Cells[2].Value = "sa;bob";
                Ui.Get<CheckBox>(f, "checkBoxRegExFilter").Checked = true;
                ListBox regexes = Ui.Get<ListBox>(f, "listBoxRegEx");
                // Free-text edit adds one regex per line, which gives 2 here.
                Ui.When<Alravio.UI.FreeTextEdit>(t => { Ui.Get<TextBox>(t, "textBoxText").Text = "secret" + Environment.NewLine + "salary"; Ui.Get<Button>(t, "buttonOK").PerformClick(); });
                Ui.Call(f, "linkLabelFreeTextEdit_LinkClicked", f, null);
                Assert.Equal(2, regexes.Items.Count);
                Ui.Answer("Warning", DialogResult.Yes);
                // Clear All empties the list. Then "password" and "x" are added, "x" (index 1) is
                // deleted, and "password" is edited to "pass.*word", which leaves a single regex.
                Ui.Call(f, "linkLabelClearAll_LinkClicked", f, null);
                Ui.When<Alravio.UI.FormRegEx>(t => { Ui.Get<TextBox>(t, "textBoxRegEx").Text = "password"; Ui.Get<Button>(t, "buttonOK").PerformClick(); });
                Ui.Call(f, "linkLabelAdd_LinkClicked", f, null);
                Ui.When<Alravio.UI.FormRegEx>(t => { Ui.Get<TextBox>(t, "textBoxRegEx").Text = "x"; Ui.Get<Button>(t, "buttonOK").PerformClick(); });
                Ui.Call(f, "linkLabelAdd_LinkClicked", f, null);
                regexes.SelectedIndex = 1;
                Ui.Answer("Warning", DialogResult.Yes);
                Ui.Call(f, "linkLabelDelete_LinkClicked", f, null);
                regexes.SelectedIndex = 0;
                Ui.When<Alravio.UI.FormRegEx>(t => { Ui.Get<TextBox>(t, "textBoxRegEx").Text = "pass.*word"; Ui.Get<Button>(t, "buttonOK").PerformClick(); });
                Ui.Call(f, "linkLabelEdit_LinkClicked", f, null);
                // Index 1 is expected to save IncludeWhenMatch as false.
                Ui.Get<ComboBox>(f, "comboBoxRegExOp").SelectedIndex = 1;
                Ui.Get<CheckBox>(f, "checkBoxSMTPAlerts").Checked = true;
                // A plug-in assembly is taken only when one of its types implements IAuditAlert
                Ui.Get<CheckBox>(f, "checkBoxCallExtern").Checked = true;
                // The listener library holds no IAuditAlert type, so the first OK shows the error.
                // The second OK uses this assembly, where TestAlert's OnTest sets Called.
                Ui.Get<TextBox>(f, "textBoxAssembly").Text = typeof(EventUtil).Assembly.Location;
                // Registered before the click so the modal error box is caught and closed.
                Ui.When(e => e.Text == "Error", e => { plugInError = Ui.Get<string>(e, "msgbox_text"); Ui.Answer("Error", DialogResult.OK); });
                Ui.Click(f, "buttonOK_Click");
                Ui.Get<TextBox>(f, "textBoxAssembly").Text = typeof(UiTests).Assembly.Location;
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "newListenerToolStripMenuItem_Click");

            Assert.Equal("At least one event must be selected" + Environment.NewLine + "Listener name cannot be empty" + Environment.NewLine
                + "Listener server name cannot be empty" + Environment.NewLine, problems);
            Assert.Contains("does not implement interface IAuditAlert", plugInError);
            string internalName = Storage.GetInternalNameFromID("New1");
            Assert.True(Storage.IsActive(internalName));
            Assert.Equal(new[] { "ADDLS|" + internalName }, Ui.Commands().ToArray());
            Assert.Equal(1, SelfAudit(SelfAuditEvents.SelfAudit.ListenerAdded));
            Assert.True(TestAlert.Called);

            Listener.Listener l = Storage.GetListenerManagerFromConfig().GetListener("New1");
            Assert.Equal(typeof(UiTests).Assembly.Location, l.ExternalAssembly);
            Assert.Equal(EventClass.AuditLoginFailedEvent, Assert.Single(l.EventManager.EventClasses).EventClassID);
            // Sorted because filter order is not part of the check. The AlravioAudit% filter is
            // saved along with the two logins.
            Assert.Equal(new[] { "AlravioAudit%", "bob", "sa" }, l.EventManager.Filters.ConvertAll(x => x.Value).OrderBy(x => x).ToArray());
            Assert.False(l.EventManager.RegularExpressions.IncludeWhenMatch);
            Assert.Equal(1, l.EventManager.RegularExpressions.Count);
            Assert.Equal("pass.*word", l.EventManager.RegularExpressions.RegularExpressions[0]);
            Assert.Equal(new[] { Listener.Logger.LoggerType.SQLServer, Listener.Logger.LoggerType.SMTP, Listener.Logger.LoggerType.Syslog },
                l.LoggerManager.LoggersCollection.Select(x => x.LogType).ToArray());
            // SMTP alerts were chosen on creation; Syslog was not.
            Assert.Equal(new[] { true, false }, new[] { l.LoggerManager.LoggersCollection[1].Enabled, l.LoggerManager.LoggersCollection[2].Enabled });

            // Edit shows what was saved
            bool excludeMonitor = false, failed = false;
            string logins = null;
            Ui.Select(m, "New1");
            Ui.When<Alravio.UI.FormConfigure>(f =>
            {
                excludeMonitor = Ui.Get<CheckBox>(f, "checkBoxExcludeMon").Checked;
                failed = Ui.Get<CheckBox>(f, "checkBoxFailedLogins").Checked;
                logins = (string)FilterRow(f, "LoginName").Cells[2].Value;
                // Syslog alerts can be chosen once the listener exists
                Ui.Get<CheckBox>(f, "checkBoxSyslog").Checked = true;
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "editToolStripMenuItem1_Click");
            Assert.True(excludeMonitor);
            Assert.True(failed);
            Assert.Equal("sa;bob;", logins);
            Assert.True(Storage.GetListenerManagerFromConfig().GetListener("New1").LoggerManager.LoggersCollection[2].Enabled);
            Assert.Equal(1, SelfAudit(SelfAuditEvents.SelfAudit.ListenerModified));
            Ui.Done(m);
        }

        [Fact]
        public void SettingsDialogsStoreTheirSettings()
        {
            Alravio.UI.Main m = Ui.MainBehindCheck();
            Ui.When<Alravio.UI.FormSMTP>(f =>
            {
                Ui.Get<TextBox>(f, "textBoxServer").Text = "127.0.0.1";
                Ui.Get<NumericUpDown>(f, "numericPort").Value = 2525;
                Ui.Get<TextBox>(f, "textBoxTo").Text = "dba@localhost";
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "sMTPToolStripMenuItem_Click");
            Ui.When<Alravio.UI.FormSyslog>(f =>
            {
                Ui.Get<TextBox>(f, "textBoxServer").Text = "127.0.0.2";
                Ui.Get<NumericUpDown>(f, "numericPort").Value = 5514;
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "syslogToolStripMenuItem_Click");
            Assert.Equal(new[] { "SMTPU|", "SYSLU|" }, Ui.Commands().ToArray());
            Assert.Equal("dba@localhost", SMTP.Get().To);
            Assert.Equal(2525, SMTP.Port);
            Assert.Equal("127.0.0.2", Alravio.Configuration.Syslog.Server);
            Assert.Equal(5514, Alravio.Configuration.Syslog.Port);

            Ui.When<Alravio.UI.FormAddServer>(f =>
            {
                Ui.Get<TextBox>(f, "textBoxServer").Text = "srv1";
                Ui.Get<TextBox>(f, "textBoxUID").Text = "sa";
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "registerDatabaseToolStripMenuItem_Click");
            PredefinedServers.ServerDef srv1 = Assert.Single(PredefinedServers.RegisteredServers);
            Assert.Equal("sa", srv1.UID);

            // A server that a listener uses is kept
            Listener.Listener l = new Listener.Listener("srv1", "sa", "", false, "UsesSrv1");
            // The last argument links the listener to srv1 by its Guid, which is what makes the
            // delete below refuse.
            Storage.SaveListenerManagerConfig(l, System.IO.Path.GetTempFileName(), false, Guid.NewGuid().ToString(), srv1.Guid);
            string refused = null;
            Ui.When<Alravio.UI.FormDefineServers>(f =>
            {
                Ui.Get<ListBox>(f, "listBoxServers").SelectedIndex = 0;
                Ui.When(e => e.Text == "Error", e => { refused = Ui.Get<string>(e, "msgbox_text"); Ui.Answer("Error", DialogResult.OK); });
                Ui.Click(f, "buttonDelete_Click");
                f.Close();
            });
            Ui.Click(m, "manageDatabaseServersToolStripMenuItem_Click");
            Assert.Contains("already in use by Listener UsesSrv1 - It cannot", refused);
            Assert.Single(PredefinedServers.RegisteredServers);

            Ui.When<Alravio.UI.ServerAliases>(f =>
            {
                Ui.Get<DataGridView>(f, "dataGridViewAliases").Rows.Add("SRV1", "Production");
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "serverAliasesToolStripMenuItem_Click");
            // Entered as "SRV1" and expected to be found under "srv1".
            Assert.Equal("Production", Alravio.Configuration.ServerAliases.Aliases["srv1"]);

            Ui.When<Alravio.UI.Logo>(f =>
            {
                Ui.Get<TextBox>(f, "textBoxPath").Text = "/tmp/logo.png";
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "logoToolStripMenuItem_Click");
            Assert.Equal("/tmp/logo.png", Alravio.Configuration.Logo.LogoPath);

            // A key is stored, and the licence check still refuses it
            Ui.When<Alravio.UI.FormRegister>(f =>
            {
                Ui.Get<TextBox>(f, "textBoxKey").Text = "AAAA-BBBB";
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "registerAlravioMonitorExpressToolStripMenuItem_Click");
            Assert.Equal("AAAA-BBBB", Storage.LicenseKey);
            // The key is stored but is still treated as temporary.
            Assert.True(Storage.IsTemporaryLicenseKey);
            Ui.Done(m);
        }

        [Fact]
        public void LoggingSettingsFindTheServerAndBuildTheDatabase()
        {
            Util.Registry.StoreInRegistry("DiscoveryAddress", "127.0.0.1");
            Alravio.UI.Main m = Ui.MainBehindCheck();
            string problems = null, tested = null;
            object[] found = null;
            Ui.When<Alravio.UI.FormLogger>(f =>
            {
                Ui.Call(f, "get_IsValid");
                problems = Ui.Get<string>(f, "_lastError");
                Ui.Click(f, "buttonRefresh_Click");
                ComboBox servers = Ui.Get<ComboBox>(f, "comboBoxServer");
                found = new object[servers.Items.Count];
                servers.Items.CopyTo(found, 0);
                servers.Text = _sql.Server;
                Ui.Get<TextBox>(f, "textBoxLoggingUID").Text = "sa";
                Ui.Get<TextBox>(f, "textBoxLoggingPWD").Text = "Secret1";
                Ui.Get<TextBox>(f, "textBoxLoggerDBName").Text = "LogDb";
                Ui.Get<TextBox>(f, "textBoxLoggerTable").Text = "Events";
                // Registered before the test click so the modal success box is read and closed.
                Ui.When(e => e.Text == "Success", e => { tested = Ui.Get<string>(e, "msgbox_text"); Ui.Answer("Success", DialogResult.OK); });
                Ui.Click(f, "buttonTestConnection_Click");
                Ui.Get<CheckBox>(f, "checkBoxCreateDB").Checked = true;
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "loggingToolStripMenuItem_Click");

            Assert.Equal("Logging server name cannot be empty" + Environment.NewLine + "Logging UID cannot be empty" + Environment.NewLine
                + "Logging database name cannot be empty" + Environment.NewLine + "Logging table name cannot be empty" + Environment.NewLine, problems);
            Assert.Equal(new object[] { "127.0.0.1, " + _sql.Port }, found);
            Assert.Equal("Connection was successful", tested);
            Assert.Equal("LogDb", DefaultReportServer.Database);
            // Creating the database builds both the event table and the self-audit table.
            Assert.Equal(2, Rows("SELECT name FROM LogDb..sysobjects WHERE name IN ('Events', 'Alravio_S3lfAud1t')").Rows.Count);
            Assert.Single(Rows("SELECT EventId FROM LogDb..Alravio_S3lfAud1t WHERE EventId = " + (int)SelfAuditEvents.SelfAudit.LOGGING_DB_CREATION).Rows);

            // Create with override empties the existing table
            Rows("INSERT INTO LogDb..Events (LoginName, SQLXPertHash, SQLXPertCID, SQLXPertGUID) VALUES ('old', 'h', 'c', 'g')");
            string error = null;
            // Kept so it can be stopped afterwards. A null error means no error box appeared
            // during the override.
            System.Windows.Forms.Timer errorBox = Ui.When(e => e.Text == "Error", e => { error = Ui.Get<string>(e, "msgbox_text"); Ui.Answer("Error", DialogResult.OK); });
            Ui.When<Alravio.UI.FormLogger>(f =>
            {
                Ui.Get<CheckBox>(f, "checkBoxCreateDB").Checked = true;
                Ui.Get<CheckBox>(f, "checkBoxOverride").Checked = true;
                Ui.Answer("Confirm", DialogResult.Yes);
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "loggingToolStripMenuItem_Click");
            errorBox.Stop();
            Assert.Null(error);
            Assert.Empty(Rows("SELECT RowNumber FROM LogDb..Events").Rows);
            Assert.Single(Rows("SELECT EventId FROM LogDb..Alravio_S3lfAud1t WHERE EventId = " + (int)SelfAuditEvents.SelfAudit.LOGGING_DB_OVERRIDE).Rows);

            // The DatabaseID filter lists the server's databases
            PredefinedServers.ServerDef server = new PredefinedServers.ServerDef();
            server.ServerName = _sql.Server;
            server.UID = "sa";
            server.PWD = "Secret1";
            PredefinedServers.Add(server);
            // Lists the databases of the registered server, which is picked by its Guid.
            Alravio.UI.QuickDBEdit dbs = new Alravio.UI.QuickDBEdit("", PredefinedServers.RegisteredServers[0].Guid);
            Assert.Equal(new[] { "LogDb", "master" }, Ui.Get<CheckedListBox>(dbs, "checkedListBoxDB").Items.Cast<object>().Select(x => x.ToString()).ToArray());
            Ui.Done(m);
        }

        void RunBatch(string application, string sql)
        {
            using (System.Data.SqlClient.SqlConnection c = new System.Data.SqlClient.SqlConnection(_sql.ConnectionString("sa", "Secret1", application)))
            {
                c.Open();
                new System.Data.SqlClient.SqlCommand(sql, c).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads one column over all virtual rows and sorts it, since the view's row order is not
        /// checked.
        /// </summary>
        static string[] Shown(ListView view, int column)
        {
            string[] shown = new string[view.VirtualListSize];
            for (int i = 0; i < shown.Length; i++) shown[i] = view.Items[i].SubItems[column].Text;
            Array.Sort(shown);
            return shown;
        }

        [Fact]
        public void EventViewsShowTheLoggedRowsThroughTheirFilters()
        {
            CreateLoggingDatabase("AuditDb", "LogData");
            Util.Registry.StoreInRegistry("RefreshRate", "300", @"\Configuration\");
            Listener.Listener l = NewListener("Views", EventClass.FailedLogin, EventClass.SQLBatchCompleted);
            l.LoggerManager.Add(DefaultReportServer.Get());
            ListenerMgr mgr = new ListenerMgr();
            mgr.Add(l);
            mgr.StartMonitoringAsynch(l);
            WaitFor(() => l.State == Listener.Listener.ListenerState.Listening);
            // 5000 characters, so only the full-text window shows the whole statement.
            string longText = "SELECT '" + new string('x', 5000) + "'";
            FailLogin("intruder");
            RunBatch("Payroll", "SELECT 1");
            RunBatch("Reports", longText);
            WaitFor(() => Rows("SELECT RowNumber FROM AuditDb..LogData").Rows.Count == 2);
            mgr.StopMonitoring();
            // A self-audit row with no user, description or workstation
            Rows("INSERT INTO AuditDb..Alravio_S3lfAud1t (EventId, SQLXPertHash) VALUES (1, 'h')");
            SelfAuditEvents.StoreEvent(SelfAuditEvents.SelfAudit.ListenerAdded, "Views");

            // The views start while the server refuses their login, and poll on once it accepts it
            Rows("ALTER LOGIN sa WITH PASSWORD = 'Changed1'");
            Alravio.UI.Main m = Ui.MainBehindCheck();
            Alravio.UI.MonitorListView view = Ui.Get<Alravio.UI.MonitorListView>(m, "monitorListView1");
            Alravio.UI.SelfAuditListView audit = Ui.Get<Alravio.UI.SelfAuditListView>(m, "selfAuditListView1");
            DateTime refused = DateTime.Now.AddSeconds(1);
            WaitFor(() => DateTime.Now > refused);
            // After at least a second of refused polls, the old password is restored through a
            // connection using the new one.
            using (SqlConnection c = new SqlConnection(_sql.ConnectionString("sa", "Changed1")))
            {
                c.Open();
                new SqlCommand("ALTER LOGIN sa WITH PASSWORD = 'Secret1'", c).ExecuteNonQuery();
            }
            WaitFor(() => view.VirtualListSize == 3 && audit.VirtualListSize == 2);
            Assert.Equal(new[] { "Core .Net SqlClient Data Provider", "Payroll", "Reports" }, Shown(view, 8));
            for (int i = 0; i < 3; i++)
                Assert.Equal(view.Items[i].SubItems[5].Text == "intruder" ? 1 : -1, view.Items[i].ImageIndex);
            Assert.Equal(new[] { "AuditLoginFailedEvent", "SQLBatchCompleted", "SQLBatchCompleted" }, Shown(view, 0));
            // The batches' DB User Name: sa is dbo
            Assert.Equal(new[] { "", "dbo", "dbo" }, Shown(view, 4));

            // Filter... narrows the rows as its SQL says
            Ui.When<EVVAREX.Express.UI.FormSettings>(f =>
            {
                Ui.Get<CheckBox>(f, "checkBoxApp").Checked = true;
                Ui.Get<TextBox>(f, "textBoxApp").Text = "Pay%";
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "filterToolStripMenuItem_Click");
            WaitFor(() => view.VirtualListSize == 1);
            Assert.Equal("Payroll", view.Items[0].SubItems[8].Text);
            Ui.When<EVVAREX.Express.UI.FormSettings>(f =>
            {
                ComboBox events = Ui.Get<ComboBox>(f, "comboBoxEvents");
                Ui.Get<CheckBox>(f, "checkBoxEvent").Checked = true;
                events.SelectedIndex = events.Items.IndexOf("AuditLoginFailedEvent");
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "filterToolStripMenuItem_Click");
            WaitFor(() => view.VirtualListSize == 0);
            Ui.When<EVVAREX.Express.UI.FormSettings>(f =>
            {
                Ui.Get<CheckBox>(f, "checkBoxTimeFrame").Checked = true;
                Ui.Get<DateTimePicker>(f, "dateTimePickerFromDte").Value = DateTime.Today.AddDays(-2);
                Ui.Get<DateTimePicker>(f, "dateTimePickerToDte").Value = DateTime.Today.AddDays(-1);
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "filterToolStripMenuItem_Click");
            // A fixed wait, since the view is already empty and a WaitFor for 0 would pass at
            // once.
            Thread.Sleep(1000);
            Assert.Equal(0, view.VirtualListSize);

            // View Today's Events brings back all of today's rows
            Ui.Click(m, "viewAllToolStripMenuItem_Click");
            WaitFor(() => view.VirtualListSize == 3);
            // A time frame around today, in a culture that writes the day first
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The default culture is set too, so threads started after this also use day-first
            // dates. Both settings are restored after the wait.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("en-GB");
            Ui.When<EVVAREX.Express.UI.FormSettings>(f =>
            {
                Ui.Get<CheckBox>(f, "checkBoxTimeFrame").Checked = true;
                Ui.Get<DateTimePicker>(f, "dateTimePickerFromDte").Value = DateTime.Today.AddDays(-1);
                // Twelve days ahead gives an end date that reads differently day-first than
                // month-first.
                Ui.Get<DateTimePicker>(f, "dateTimePickerToDte").Value = DateTime.Today.AddDays(12);
                Ui.Click(f, "buttonOK_Click");
            });
            Ui.Click(m, "filterToolStripMenuItem_Click");
            WaitFor(() => view.VirtualListSize == 3 && audit.VirtualListSize == 2);
            Thread.CurrentThread.CurrentCulture = culture;
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;

            // The full text of a long event opens on double-click
            for (int i = 0; i < 3; i++)
                if (view.Items[i].SubItems[8].Text == "Reports") view.Items[i].Selected = true;
            view.DisplayFullTextData();
            Alravio.UI.FormShowText shown = null;
            // Takes the first open FormShowText.
            foreach (Form f in Application.OpenForms) shown = shown ?? f as Alravio.UI.FormShowText;
            Assert.Equal(longText, Ui.Get<TextBox>(shown, "textBoxText").Text);

            // A row logged late with an early event time is shown once
            Rows("INSERT INTO AuditDb..LogData (EventClass, SQLXPertEventDateTime, SQLXPertHash, SQLXPertCID, SQLXPertGUID) VALUES (20, '" + DateTime.Today.ToString("yyyy-MM-dd") + "', 'h', 'c', 'g')");
            Ui.Click(m, "viewAllToolStripMenuItem_Click");
            WaitFor(() => view.VirtualListSize == 4);
            // Waits through another poll to check that the late row is not added a second time.
            DateTime polled = DateTime.Now.AddSeconds(1);
            WaitFor(() => DateTime.Now > polled);
            Assert.Equal(4, view.VirtualListSize);

            // The self-audit view
            Ui.Click(m, "toolStripButtonSelfAudit_Click");
            WaitFor(() => audit.VirtualListSize == 2);
            // The ListenerAdded entry stored for "Views" is expected as the first audit row.
            Assert.Equal("Views", audit.Items[0].SubItems[3].Text);
            Ui.Done(m);
            // Only the window's thread touched the views
            Assert.DoesNotContain("Cross-thread", EventLog());
        }
    }

    /// <summary>
    /// A plug-in that passes the configuration window's test call.
    /// </summary>
    public class TestAlert : Alravio.Interfaces.IAuditAlert
    {
        /// <summary>
        /// Static, so the test can read it after the configuration window has made its test call.
        /// </summary>
        public static bool Called;
        /// <summary>
        /// Set only when the message is exactly "TEST CALL".
        /// </summary>
        public void OnTest(string message) { Called = message == "TEST CALL"; }
    }
}
