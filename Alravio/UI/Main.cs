/*
 * Runs the console's startup sequence and then keeps a listener grid and two event panes up to
 * date. The constructor shows a splash window, applies the license rules, offers first-use
 * configuration, then builds the listener rows and loads the event views. After that, timerLog
 * re-reads each listener's registry status every second, and RefreshMonitor retries loading the
 * event views until one load succeeds. Listener actions all turn the selected row's text into an
 * internal name through Configuration.Storage, post a Command object for the service, record a
 * self-audit event, and refresh the grid. The Reports menu items open a picker dialog or pass a
 * fixed day count, then show a report preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Alravio.Debug;
using Alravio.Util;
using EVVAREX.Express.UI;
using Alravio.UI.Reports;

namespace Alravio.UI
{
	/// <summary>
	/// Main console window. It lists listeners in the top pane and shows live audited or self-audit
	/// events in the bottom pane. Listener changes are posted as commands, and state is read back
	/// from the registry.
	/// </summary>
	public class Main : System.Windows.Forms.Form
	{
    
        /// <summary>
        /// Resolved against Application.StartupPath by both help handlers, so the help file must
        /// sit next to the executable.
        /// </summary>
        public const string ALRAVIO_HELPFILE = "AlravioIDSExpress.chm";
        /// <summary>
        /// Each prefix is joined to the exception message before it goes to Log.LogError. U1012 is
        /// shared by every report handler, so a report failure does not say which report failed.
        /// </summary>
        private const string ERR_U1001 = "U1001 - ERROR - Error while loading application: ";
        private const string ERR_U1002 = "U1002 - ERROR - Error while refreshing UI: ";
        private const string ERR_U1003 = "U1003 - ERROR - Error while refreshing status: ";
        private const string ERR_U1004 = "U1004 - ERROR - Error while refreshing log: ";
        private const string ERR_U1005 = "U1005 - ERROR - Error while getting default listener: ";
        private const string ERR_U1006 = "U1006 - ERROR - Error while editing a listener: ";
        private const string ERR_U1007 = "U1007 - ERROR - Error while creating a listener: ";
        private const string ERR_U1008 = "U1008 - ERROR - Error while deleting a listener: ";
        private const string ERR_U1009 = "U1009 - ERROR - Error while updating menu items: ";
        private const string ERR_U1010 = "U1010 - ERROR - Error while stopping the Monitoring Service: ";
        private const string ERR_U1011 = "U1011 - ERROR - Error while starting the Monitoring Service: ";
        private const string ERR_U1012 = "U1012 - ERROR - Error while loading report: ";
        private const string ERR_U1013 = "U1013 - ERROR - Error while loading server aliases: ";
        private const string ERR_U1014 = "U1014 - ERROR - Error while loading logo form: ";
        private DateTime _lastTimeChecked = DateTime.Now;
        /// <summary>
        /// Starts five minutes in the past so the first runaway check in RefreshStatus passes. It
        /// is reset to the current time each time the running-traces window is considered.
        /// </summary>
        private DateTime _lastTimeRunawayChecked = DateTime.Now.AddMinutes(-5);
		private System.Windows.Forms.SplitContainer splitContainer;
        /// <summary>
        /// The columns are added in the order Name, Listen DB, Log DB, Log Table, Active, Status,
        /// Last Update. That makes sub-item 0 the listener ID, 1 the server, 2 the database, 3 the
        /// table, 4 Active, 5 Status and 6 Last Update. RefreshUI and RefreshStatus both depend on
        /// these indexes.
        /// </summary>
        public System.Windows.Forms.ListView listViewNetworks;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem restartEnzotoolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel connectedtoolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripAlravioName;
        /// <summary>
        /// Shared by the listener grid and both event views. RefreshStatus uses index 0 for Closed,
        /// 3 for Listening, 2 for a stale or not-yet-refreshed row, and 1 for any other status.
        /// </summary>
        private System.Windows.Forms.ImageList imageList4;
        /// <summary>
        /// The designer enables this timer with a 1000 ms interval, so timerLog_Tick starts firing
        /// once the message loop runs.
        /// </summary>
        private System.Windows.Forms.Timer timerLog;
        
        private System.Windows.Forms.ToolStripStatusLabel toolStripIP;
        private System.Windows.Forms.ToolStripStatusLabel toolStripRegistered;
        private System.Windows.Forms.ToolStripMenuItem stopAlravioIDSMonitoringToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStripMenuItem edittoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userActivityToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ToolStripMenuItem startListenerToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem stopListenerToolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateAndStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deactivateToolStripMenuItem;
        /// <summary>
        /// Shows listener activity events. It shares Panel2 with selfAuditListView1, and both are
        /// docked to fill it, so whichever is in front is the one the user sees.
        /// </summary>
        private MonitorListView monitorListView1;
        private System.Windows.Forms.ToolStripMenuItem newListenerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem activateAndStartToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deactivateToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem registerAlravioMonitorExpressToolStripMenuItem;
        /// <summary>
        /// This separator is hidden and shown together with the Register menu item, in the
        /// constructor and in the register handler.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemRegister;
        private System.Windows.Forms.ToolStripMenuItem last7DaysSAReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem last14DaysSAReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem last30DaysSAReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem last90DaysSAReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userActivityToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem serverAliasesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem failedLoginsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem failedLoginsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem todayToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem last7DaysToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem customToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem loginsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem todayToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem last7DaysToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem customToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem objectAccessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem failedObjectAccessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem todayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem last7DaysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem objectAccessToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem todayToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem last7DaysToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem customToolStripMenuItem3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonDisplay;
        private System.Windows.Forms.ToolStripMenuItem viewAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelfAudit;
        private System.Windows.Forms.ToolStripButton toolStripButtonListener;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Shows self-audit events. It takes the same date range as monitorListView1, but only the
        /// user, host and text filters.
        /// </summary>
        private SelfAuditListView selfAuditListView1;
        private System.Windows.Forms.ToolStripMenuItem registerDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageDatabaseServersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem selfAuditReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loggingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sMTPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syslogToolStripMenuItem;
        /// <summary>
        /// Owns the timer, the image lists and the context menu, which Dispose releases along with
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public Main()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// apply ui style
			splitContainer.Dock = DockStyle.Fill;

            // The splash is modeless and owned by this form. DoEvents and Refresh paint it before
            // the blocking Sleep, because no messages are processed while the UI thread sleeps.
            EVVAREX.Express.UI.Welcome dlillo = new EVVAREX.Express.UI.Welcome();
            dlillo.Show(this);
            Application.DoEvents();
            dlillo.Refresh();
            // The splash stays up for three seconds before the license checks run. The dialogs
            // below use it as their owner.
            System.Threading.Thread.Sleep(3000);
            // This stops Windows Forms from throwing InvalidOperationException when a control is
            // touched from a thread other than the one that created it. The setting is
            // process-wide and covers every control.
            Control.CheckForIllegalCrossThreadCalls = false;
           
            // With no license key, the registration dialog is offered first. The key is read again
            // afterwards because the dialog may have stored one.
            if (Configuration.Storage.LicenseKey == "")
            {
                // The registration dialog is modal and owned by the splash, so it appears above
                // the splash rather than above the still-hidden main form.
                FormRegister frmRegister = new FormRegister();
                frmRegister.ShowDialog(dlillo);
            }

            // A temporary key with days left shows a reminder and startup continues. No key at
            // all, or a temporary key with zero days left, ends startup.
            if (Configuration.Storage.LicenseKey == "" || Configuration.Storage.IsTemporaryLicenseKey == true)
            {
                // For example, DaysLeft of 5 gives the title "Information - 5 days left" and
                // startup continues with the Register item still visible.
                if (Configuration.Storage.LicenseKey != "" && Configuration.Storage.DaysLeft>0)
                    System.Windows.Forms.MessageBox.Show(dlillo, "Thank you for evaluating Alravio Audit 2008. To purchase your copy of Alravio Audit 2008 visit www.telvinia.example.",
                        "Information - " + Configuration.Storage.DaysLeft.ToString() + " days left");
                else
                {
                    // Here the key is either still empty after the registration dialog, or it is a
                    // temporary key with no days left. The two cases show different text before
                    // startup stops.
                    if (Configuration.Storage.LicenseKey == "")
                        System.Windows.Forms.MessageBox.Show(dlillo, "To purchase your copy of Alravio Audit 2008 visit www.telvinia.example.",
                            "Information");
                    else
                        System.Windows.Forms.MessageBox.Show(dlillo, "Your evaluation of Alravio Audit 2008 has expired. To purchase your copy of Alravio Audit 2008 visit www.telvinia.example.",
                            "Information");
                    // The constructor returns here, so RefreshUI and RefreshMonitor never run when
                    // the evaluation is not allowed.
                    dlillo.Close();
                    this.Close();
                    Application.Exit();
                    
                    return;
                }
            }
            else
            { //retail version
                // With a permanent key, the Register item and its separator are hidden.
                toolStripMenuItemRegister.Visible = false;
                registerAlravioMonitorExpressToolStripMenuItem.Visible = false;
            }


            // On the licensed path the splash is closed here. The early-return path closes it
            // before exiting.
            dlillo.Close();

			// The initial configuration dialog is shown only on first use, and only after the
			// license checks have passed.
			if (Configuration.Storage.FirstTimeUse)
			{
				// This dialog is owned by the main form, not the splash, because the splash is
				// already closed at this point.
				InitialConfiguration frmConfigure = new InitialConfiguration();
				frmConfigure.ShowDialog(this);
			}

			//
			// Load Networks
			//
			try
			{
				// The rows must exist before the first load of the event views. Both calls share
				// one catch, so a failure in RefreshUI's status pass also skips RefreshMonitor
				// until the first timer tick.
				RefreshUI();
                // Passing true forces both event views to load immediately instead of waiting for
                // the timer.
                RefreshMonitor(true);
			}
			catch (Exception exc)
			{
                // The failure is only logged. The form still opens with whatever was loaded, and
                // the timer keeps retrying the event views.
                Log.LogError(Main.ERR_U1001 + exc.Message); 
			}
		}
        /// <summary>
        /// filterToolStripMenuItem_Click reads this to decide which view's filters the dialog
        /// edits. The two view buttons are kept mutually exclusive by their click handlers.
        /// </summary>
        public bool IsCurrentViewListerActivity
        {
            get
            {
                return toolStripButtonListener.Checked;
            }
        }
        public bool IsCurrentViewSelfAudit
        {
            get
            {
                return toolStripButtonSelfAudit.Checked;
            }
        }
        /// <summary>
        /// The suffix is the hash code of the calling managed thread. It is appended to the
        /// connection string so these connections can be told apart on the server.
        /// </summary>
        public static string ApplicationNameWithPID
        {
            get
            {
                // For example, a hash code of 7 gives "AlravioAudit - 7", which RefreshMonitor
                // appends as the Application Name.
                return "AlravioAudit - " + System.Threading.Thread.CurrentThread.GetHashCode();
            }
        }

		#region Update UI
		/// <summary>
		/// This ends the message loop and closes every open form, including owned windows such as
		/// the running-traces window.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Application.Exit();		
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			EVVAREX.Express.UI.FormAbout f = new EVVAREX.Express.UI.FormAbout();
			f.ShowDialog(this);
		}




		/// <summary>
		/// Rebuilds the listener list from the stored configuration, then fills in live state
		/// through RefreshStatus. Any failure is logged and leaves the list partly filled.
		/// </summary>
		private void RefreshUI()
		{
			// Clearing happens outside the try. If loading the configuration fails, the grid is
			// left empty instead of holding stale rows, and RefreshStatus still runs below.
			listViewNetworks.Items.Clear();
			try
			{
                //
				// Populate ListViewItems
				//
                
                Alravio.Listener.ListenerMgr listenerMgr = Configuration.Storage.GetListenerManagerFromConfig();
				// Rows appear in the order the listener manager returns its listeners.
				foreach (Alravio.Listener.Listener listener in listenerMgr.Listeners)
				{
					// The item key is the internal name and the item text is the listener ID.
					// RefreshStatus looks rows up by the key, and DisplayName and InternalName
					// read the text. Image 2 is the "no recent update" icon until the first status
					// refresh.
					ListViewItem item = listViewNetworks.Items.Add(Configuration.Storage.GetInternalNameFromID(listener.ID), listener.ID, 2);
					// Sub-item 1 holds the listener's server name, under the Listen DB column.
					item.SubItems.Add(listener.ServerName);
					// Only the first logger's database and table are shown, even when a listener
					// has several loggers.
					if (listener.LoggerManager.LoggersCollection.Count > 0)
					{
						item.SubItems.Add(listener.LoggerManager.LoggersCollection[0].Database);
						item.SubItems.Add(listener.LoggerManager.LoggersCollection[0].Table);
					}
                    else
                    {
                        // Empty placeholders keep the column positions fixed. RefreshStatus writes
                        // sub-items 4 to 6 by index.
                        item.SubItems.Add("");
                        item.SubItems.Add("");
                    }					
		            // This first value comes from Configuration.Storage. RefreshStatus then
		            // overwrites sub-item 4 from the registry "Active" value, so the registry
		            // decides what stays on screen.
		            item.SubItems.Add((Configuration.Storage.IsActive(listener))?"Yes":"No");
					// The Status and Last Update columns start empty and are filled by
					// RefreshStatus.
					item.SubItems.Add("");
                    item.SubItems.Add("");
				}

			}
			catch (Exception exc)
			{
                Log.LogError(Main.ERR_U1002 + exc.Message); 
			}

			// Called outside the try so icons and status columns are filled even when building the
			// rows failed partway.
			RefreshStatus();
		}
		/// <summary>
		/// Updates the icon, the Active column, the Status column and the Last Update column for
		/// each listener from its registry key. A failure on one row is logged and the loop moves
		/// on to the next listener.
		/// </summary>
		private void RefreshStatus()
		{
            // The listener manager is reloaded from configuration on each call, including every
            // timer tick, so the grid follows changes saved by other dialogs.
            Alravio.Listener.ListenerMgr listenerMgr = Configuration.Storage.GetListenerManagerFromConfig();
			
			//
			// Update status
			//
			ListViewItem item = null;
			// Each listener is handled in its own try, so a bad registry value on one row does not
			// stop the others from updating.
			foreach (Alravio.Listener.Listener listener in listenerMgr.Listeners)
			{
				try
				{
					// Looking up by key returns null for a listener that has no row yet, for
					// example one added since the last RefreshUI. Such listeners are skipped.
					item = (ListViewItem)listViewNetworks.Items[Configuration.Storage.GetInternalNameFromID(listener.ID)];
					if (item != null)
					{
						String internalName = Configuration.Storage.GetInternalNameFromID(listener.ID);
						String status = "";
						// Stays "0" only if the read below throws. Otherwise it is replaced by the
						// registry value before use.
						String active = "0";
                        DateTime lastUpdate = DateTime.Now;
                        status = (String)Registry.GetFromRegistry("Status", "Configuration\\Listeners\\" + internalName);
						// LastUpdate is parsed only when a status exists. With an empty status,
						// lastUpdate stays at now, so the row is never shown as stale.
						if (status != "") 
                            lastUpdate = DateTime.Parse((String)Registry.GetFromRegistry("LastUpdate", "Configuration\\Listeners\\" + internalName));
						// Read after status and LastUpdate. An exception from any of the three
						// reads skips the rest of this row.
						active = (String)Registry.GetFromRegistry("Active", "Configuration\\Listeners\\" + internalName);

                        // A listener whose last update is more than 90 seconds old gets the stale
                        // icon, whatever its stored status. For example, an update at 10:00:00 is
                        // still fresh at 10:01:29 and shows as stale from 10:01:31.
                        if (DateTime.Now - lastUpdate > new TimeSpan(0,1,30) )
                            item.ImageIndex = 2;
                        else if (status == Alravio.Listener.Listener.ListenerState.Closed.ToString())
							item.ImageIndex = 0;
						else if (status == Alravio.Listener.Listener.ListenerState.Listening.ToString())
							item.ImageIndex = 3;
						else
							item.ImageIndex = 1;

						// Sub-item 4 is the Active column. The registry stores "1" for active, and
						// anything else shows as "No".
						item.SubItems[4].Text = ((active=="1")?"Yes":"No");
						item.SubItems[5].Text = status;
						item.SubItems[6].Text = lastUpdate.ToString();
					}
				}
				catch(Exception exc)
				{
                    Log.LogError(Main.ERR_U1003 + exc.Message); 
				}
			}

            // Opens the running-traces window when traces are reported. It never opens a second
            // copy while one is already owned by this form.
            if (Configuration.RunawayTraces.HasRunawayTraces)
            {
                // With a zero-minute offset this passes whenever the clock has moved past the last
                // stamp. While traces are reported, the window is therefore reconsidered on almost
                // every tick, and the ownership loop below is what prevents duplicates.
                if (_lastTimeRunawayChecked.AddMinutes(0)< DateTime.Now)
                {
                    _lastTimeRunawayChecked = DateTime.Now;
                    // The instance is created before the ownership check, so one is built on each
                    // pass even when it is not shown.
                    RunningTraces run = new RunningTraces();
                    bool isOkToShow = false;
                    // Only the type is compared, so the new instance is used just for its type
                    // whenever a window is already open.
                    foreach (Form f in this.OwnedForms)
                    {
                        if (f.GetType().Equals(run.GetType()))
                            isOkToShow = true;
                    }
                    // isOkToShow is set when an owned window of the same type already exists. The
                    // new window is shown, owned by this form, only when none was found.
                    if (!isOkToShow)
                        run.Show(this);
                }
            }
            
		}

		#endregion

     

		/// <summary>
		/// Runs once a second (the designer sets Interval to 1000). Status is refreshed every tick,
		/// but the event views reload only until their first successful load.
		/// </summary>
		private void timerLog_Tick(object sender, System.EventArgs e)
		{
			// Status is refreshed first so the grid reflects the registry before the event views
			// are touched. Both reads happen on the UI thread on every tick.
			RefreshStatus();
            // Passing false makes this a cheap no-op after the first successful load, but its
            // finally block still updates the event count label on every tick.
            RefreshMonitor(false);
		}


        /// <summary>
        /// Returns the text between the "=" after key and the next ";", or up to the end of the
        /// string. For example, "Server=a;Database=b" with key "Database" gives "b". Returns ""
        /// when the key is absent.
        /// </summary>
        private string ExtractNameValue(string connStr, string key)
        {
            string retVal = "";
            int idxTo = 0;
            // String.IndexOf is case-sensitive and matches the first occurrence anywhere in the
            // string. For example, key "Catalog" in "Initial Catalog=x;Database=y" is found inside
            // "Initial Catalog" and yields "x".
            int idx = connStr.IndexOf(key);
            if (idx < 0)
                return "";
            // The search for "=" starts at the key's position. If no "=" follows the key, idx
            // becomes -1 and the next IndexOf call throws ArgumentOutOfRangeException.
            idx = connStr.IndexOf("=", idx);
            idxTo = connStr.IndexOf(";", idx);
            // For example, in "Server=a" with key "Server", idx is 6 and no ";" follows, so the
            // text from index 7 to the end, "a", is returned.
            if (idxTo < 0)
                retVal = connStr.Substring(idx + 1);
            else
                retVal = connStr.Substring(idx + 1, idxTo - idx - 1);
            return retVal;
        }
        /// <summary>
        /// Set only after both views load without throwing. While it is true, timer ticks skip
        /// loading, and a forced reload ignores it and sets it again.
        /// </summary>
        bool _isViewLoaded = false;
        /// <summary>
        /// Loads both event views from the default report server. When forceReload is false,
        /// nothing happens once a load has succeeded. When it is true, both views are stopped and
        /// reloaded, which is needed after the filters change.
        /// </summary>
        public void RefreshMonitor(bool forceReload)
        {
            try
            {
                if (!_isViewLoaded || forceReload)
                {
                    if (forceReload)
                    {
                        // Processing is stopped before Load so the old query is not left running
                        // against the new settings.
                        monitorListView1.StopProcessing();
                        selfAuditListView1.StopProcessing();
                    }
                   // check needed because client may be still configuring the report servers
                    String connStr = Configuration.DefaultReportServer.GenericConnectionString;
                    // With no connection string yet, nothing is loaded and _isViewLoaded stays
                    // false. Each timer tick then tries again.
                    if (connStr != null && connStr != "")
                    {
                        // The application name is added only when the string does not already set
                        // one.
                        if (!connStr.Contains("Application Name"))
                            connStr +=  ";Application Name=" + ApplicationNameWithPID + ";";

                        // The database and table come from the default report server separately
                        // from the connection string. They tell the views where the events are
                        // stored.
                        String db = Configuration.DefaultReportServer.Database;
                        String tbl = Configuration.DefaultReportServer.Table;

                        // Both views share imageList4 with the listener grid, so the icon indexes
                        // mean the same thing in all three.
                        monitorListView1.Load(connStr, db, tbl, imageList4);
                        // The self-audit view takes no table name, only the database.
                        selfAuditListView1.Load(connStr, db, imageList4);
                        // If either Load throws, control jumps to the catch and this flag stays
                        // false, so the next timer tick tries the whole load again.
                        _isViewLoaded = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // StopProcessing and Load failures are logged under U1004, and the finally block
                // still refreshes the label.
                Log.LogError(Main.ERR_U1004 + ex.Message); 
                
            }
            finally
            {
                // Items[1] is the events label, because index 0 is the hidden Registered label.
                // The count is shown only for the listener view. The self-audit view clears the
                // label.
                if (toolStripButtonListener.Checked)
                    statusStrip1.Items[1].Text = monitorListView1.Items.Count.ToString() + " audited events";
                else if (toolStripButtonSelfAudit.Checked )
                    statusStrip1.Items[1].Text = "";
            }
        }
        #region Editing

        /// <summary>
        /// Double-click reuses the Edit handler, which does nothing when no row is selected.
        /// </summary>
        private void listViewNetworks_DoubleClick(object sender, System.EventArgs e)
        {
            editToolStripMenuItem1_Click(sender, e);
        }
        #endregion

        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The help topic comes from the Tag of the active control's first child. A missing
                // help file or missing topic is traced and not shown to the user.
                Help.ShowHelp(this, Application.StartupPath + @"\" + ALRAVIO_HELPFILE, HelpNavigator.TopicId, this.ActiveControl.Controls[0].Tag);
            }
            catch (Exception exc)
            {
                // The message goes both to the debugger output and to the application log as a
                // trace, not as an error.
                System.Diagnostics.Debug.WriteLine(exc.Message);
                Log.Trace(exc.Message); 
            }
        }

        private void Main_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // F1 on the form opens the topic held in the form's Tag, which the designer sets
                // to "1001".
                Help.ShowHelp(this, Application.StartupPath + @"\" + ALRAVIO_HELPFILE, HelpNavigator.TopicId, this.Tag);
            }
            catch (Exception exc)
            {
                Log.Trace(exc.Message); 
            }
        }

        private void syslogConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void sMTPConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void loggerToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Returns the selected listener, looked up by its displayed ID. Returns null when nothing
        /// is selected, when no listener has that ID, or when the lookup fails (the failure is
        /// logged).
        /// </summary>
        private Alravio.Listener.Listener GetSelectedListener()
        {
            Alravio.Listener.Listener selected=null;

            try
            {
                
                // With nothing selected, no configuration is loaded and selected stays null.
                if (listViewNetworks.SelectedItems.Count > 0)
                {
                     Alravio.Listener.ListenerMgr listenerMgr = Configuration.Storage.GetListenerManagerFromConfig();
                    if (listenerMgr != null && listenerMgr.Listeners != null)

                        selected = listenerMgr.GetListener(DisplayName);

                }

                return selected;
            }
            catch (Exception ex)
            {
                Log.LogError(Main.ERR_U1005 + ex.Message); 
            }
            // Reached only after an exception, because the success path returns from inside the
            // try.
            return null;
        }



        private void editToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (listViewNetworks.SelectedItems.Count > 0)
                {
                    // The internal name is taken before the dialog opens. The status checks below
                    // use it to decide whether a restart is needed.
                    String name = this.InternalName;
                    // This may return null. It is passed to LoadData as is.
                    Alravio.Listener.Listener listener = GetSelectedListener();

                    FormConfigure frm = new FormConfigure();
                    frm.LoadData(listener);
                    frm.ShowDialog(this);
                    // Any result other than Cancel counts as accepted here, not only OK.
                    if (frm.DialogResult != DialogResult.Cancel)
                    {
                        // A listener that was listening is stopped and started again so it picks
                        // up the edited settings. One that was not running is started only if the
                        // dialog asked for it.
                        if (Status(name) == "Listening" || frm.StartListener == true)
                        {
                            Command.ICommand stop = null;
                            // Status is read from the registry, which still holds the value from
                            // before the dialog because the service has not yet been told about
                            // the edit.
                            if (Status(name) == "Listening")
                            {
                                stop = new Command.StopListener(name);
                                stop.Post();
                            }
                            // The start command is posted in both cases: after a stop for a
                            // listener that was listening, or alone when the dialog asked to
                            // start.
                            Command.ICommand start = new Command.StartListener(name);
                            start.Post();

                        }
                    }
                    // The grid is rebuilt even after Cancel, so any change the dialog saved to
                    // configuration shows at once.
                    RefreshUI();
                }
            }
            catch (Exception exc)
            {
                Log.LogError(Main.ERR_U1006 + exc.Message); 
            }
        }

        /// <summary>
        /// Starting a listener activates it first when it is inactive. Start is then posted and
        /// recorded as a self-audit event. The row status changes only when the service writes the
        /// new status.
        /// </summary>
        private void startListenerToolStripMenuItem3_Click(object sender, System.EventArgs e)
        {
            // Only a selection is checked here. listViewNetworks_Click is what enables this item,
            // and only when the registry status is not "Listening".
            if (listViewNetworks.SelectedItems.Count > 0)
            {
                // GetSelectedListener reloads the configuration on each call, so this line loads
                // it twice when activation is needed.
                if (Configuration.Storage.IsActive(this.GetSelectedListener()) == false)
                    Configuration.Storage.Activate(this.GetSelectedListener());
                Command.ICommand start = new Command.StartListener(InternalName);
                start.Post();
                // put onto self monitor event
                Configuration.SelfAuditEvents.StoreEvent(Configuration.SelfAuditEvents.SelfAudit.ListenerStarted,
                    Configuration.Storage.GetIDFromInternalName(InternalName) + "(" + InternalName + ")");
                
                RefreshStatus();
            }
        }

        private void stopListenerToolStripMenuItem3_Click(object sender, System.EventArgs e)
        {
            if (listViewNetworks.SelectedItems.Count > 0)
            {
                // Stop is posted without checking the current status. The menus disable this item
                // unless the listener is listening.
                Command.ICommand stop = new Command.StopListener(InternalName);
                stop.Post();
                // put onto self monitor event
                Configuration.SelfAuditEvents.StoreEvent(Configuration.SelfAuditEvents.SelfAudit.ListenerStopped,
                    Configuration.Storage.GetIDFromInternalName(InternalName) + "(" + InternalName + ")");
                
                // The row usually still shows the old status here, because the service writes the
                // new one to the registry later. The timer picks it up within a second.
                RefreshStatus();
            }
        }

        private void activateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Alravio.Listener.Listener listener = GetSelectedListener();
            if (listener != null)
            {
                // Activation is recorded as a self-audit event under the listener's ID and
                // internal name.
                Configuration.Storage.Activate(this.GetSelectedListener());
                Configuration.SelfAuditEvents.StoreEvent(Configuration.SelfAuditEvents.SelfAudit.ListenerActivated,
                     Configuration.Storage.GetIDFromInternalName(InternalName) + "(" + InternalName + ")");
                
            }
            // This runs even when nothing is selected, so it also acts as a plain status refresh.
            RefreshStatus();
        }

        private void deactivateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Alravio.Listener.Listener listener = GetSelectedListener();
            if (listener != null)
            {
                // A listener that is not closed is stopped through the Stop handler first, so the
                // stop is also recorded as a self-audit event before the deactivation.
                if (Status(this.InternalName) != "Closed")
                {
                    this.stopListenerToolStripMenuItem3_Click(sender, e);
                }

                // The stop command is only posted, not waited on, so deactivation is stored right
                // after, whether or not the service has stopped the listener yet.
                Configuration.Storage.Deactivate(this.GetSelectedListener());
                Configuration.SelfAuditEvents.StoreEvent(Configuration.SelfAuditEvents.SelfAudit.ListenerDectivated,
                                Configuration.Storage.GetIDFromInternalName(InternalName) + "(" + InternalName + ")");
                
                
            }
            RefreshStatus();

        }

        /// <summary>
        /// Runs the Activate handler and then the Start handler. Each one refreshes the status and
        /// records its own self-audit event.
        /// </summary>
        private void activateAndStartToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Alravio.Listener.Listener listener = this.GetSelectedListener();
            if (listener != null)
            {
                this.activateToolStripMenuItem_Click(sender, e);
                this.startListenerToolStripMenuItem3_Click(sender, e);
            }

            // Both inner handlers already refreshed, so this is a third refresh. It is also the
            // only one that runs when nothing is selected.
            RefreshStatus();
        }

        private void newListenerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FormConfigure frm = new FormConfigure();
                // Passing null instead of an existing listener is how the new-listener path
                // differs from the edit path, which passes the selected listener.
                frm.LoadData(null);
                frm.ShowDialog(this);

                // Only OK creates a listener. It is activated before AddListener is posted, and
                // started only if the dialog asked for it.
                if (frm.DialogResult == DialogResult.OK)
                {
                    // activate
                    Configuration.Storage.Activate(frm.InternalName);
                    // create
                    Command.ICommand create = null;
                    create = new Command.AddListener(frm.InternalName);
                    create.Post();

                    if (frm.StartListener)
                    {
                        // The same variable is reused for the start command. AddListener is posted
                        // first, so the service knows the listener before it is asked to start it.
                        create = new Command.StartListener(frm.InternalName);
                        create.Post();
                    }
                }
                // Runs after Cancel as well, rebuilding the grid from configuration.
                RefreshUI();
            }
            catch (Exception exc)
            {
                Log.LogError(Main.ERR_U1007 + exc.Message); 
            }
        }

        /// <summary>
        /// After the user confirms, a listener that is not closed is stopped, then deactivated,
        /// then deleted, and a self-audit event is recorded. Answering No leaves everything
        /// unchanged.
        /// </summary>
        private void deleteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Stays No when nothing is selected, so no confirmation is shown in that case.
                DialogResult res = DialogResult.No;
                Alravio.Listener.Listener listener = GetSelectedListener();
                if (listener != null)
                {
                    // The confirmation has no owner window, unlike most dialogs in this form.
                    res = MessageBox.Show("Are you sure you want to delete this Listener?", "Confirm", MessageBoxButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        //Stop & deactivate first
                        if (Status(this.InternalName) != "Closed")
                        {
                            // The stop is posted without waiting. Deactivate and Delete run
                            // straight after, whatever state the service is in.
                            Command.StopListener stop = new Command.StopListener(InternalName);
                            stop.Post();
                        }
                        
                        Configuration.Storage.Deactivate(listener);
                        Configuration.Storage.Delete(listener);

                        // put onto self monitor event
                        Configuration.SelfAuditEvents.StoreEvent(Configuration.SelfAuditEvents.SelfAudit.ListenerDeleted,
                            listener.ID + "(" + Configuration.Storage.GetInternalNameFromID(listener.ID) + ")");
                        // The grid is rebuilt only after a confirmed delete, removing the row.
                        RefreshUI();
                    }

                }
            }
            catch (Exception exc)
            {
                Log.LogError(Main.ERR_U1008 + exc.Message); 
            }
        }

        /// <summary>
        /// The text of the selected row, which is the listener ID. Returns "" when nothing is
        /// selected.
        /// </summary>
        public string DisplayName
        {
            // MultiSelect is off in the designer, so at most one row can be selected and index 0
            // is that row.
            get
            {
                if (listViewNetworks.SelectedItems.Count > 0)
                {
                    return listViewNetworks.SelectedItems[0].Text;
                }

                return "";
            }
        }
        /// <summary>
        /// Maps the selected row's ID to the internal name used as the registry key and as the
        /// target of listener commands. Returns "" when nothing is selected.
        /// </summary>
        public string InternalName
        {
            get
            {
                if (listViewNetworks.SelectedItems.Count > 0)
                {
                    // The ID-to-name lookup is made on each access, so callers that read
                    // InternalName several times repeat it.
                    return Configuration.Storage.GetInternalNameFromID(this.DisplayName);
                }

                return "";
            }
        }
        /// <summary>
        /// Reads the status the service stores under the listener's registry key. "Closed" and
        /// "Listening" are the values compared elsewhere, and an empty status is treated as a
        /// listener that has not been created.
        /// </summary>
        public string Status(string internalName)
        {
            // The value is cast straight to String. Callers compare it with "", "Closed" and
            // "Listening".
            String status = (String)Registry.GetFromRegistry("Status", "Configuration\\Listeners\\" + internalName);
            return status;
        }

        private void menuStrip1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The context menu opens only on a right-click over a row that resolves to an existing
        /// listener.
        /// </summary>
        private void listViewNetworks_MouseClick(object sender, MouseEventArgs e)
        {
             // The listener is looked up on every click, left or right, and each lookup reloads
             // the configuration.
             Alravio.Listener.Listener listener = GetSelectedListener();
            if (listener!=null)
                if (e.Button == MouseButtons.Right)
                {
                    // The coordinates come from the mouse event, so the menu opens where the user
                    // clicked inside the grid.
                    contextMenuStrip1.Show(listViewNetworks, e.X, e.Y);
                    
                }
        }

        /// <summary>
        /// The cursor is reset after both success and failure. A failure is logged and also shown
        /// to the user.
        /// </summary>
        private void stopAlravioIDSMonitoringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Setting Cursor.Current lasts only until the next message is processed, which is
            // enough to cover the blocking service call below.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Configuration.AlravioAuditService.Stop();
            }

            catch (Exception ex)
            {
                Log.LogError(Main.ERR_U1010 + ex.Message); 
                MessageBox.Show(this, Main.ERR_U1010 + ex.Message, "Error");
            }
            Cursor.Current = Cursors.Default;
        }

        private void restartEnzotoolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Calls Start on the service. A failure is logged and shown to the user with the
                // U1011 prefix, and the cursor is reset afterwards.
                Configuration.AlravioAuditService.Start();
            }
            catch (Exception ex)
            {
                Log.LogError(Main.ERR_U1011 + ex.Message); 
                MessageBox.Show(this, Main.ERR_U1011 + ex.Message, "Error");
            }
            Cursor.Current = Cursors.Default;
        
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void monitorListView1_DoubleClick(object sender, EventArgs e)
        {

        }

        private void registerAlravioMonitorExpressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After the dialog closes, the license flag is read again below, so a key entered in
            // the dialog takes effect without a restart.
            FormRegister frmRegister = new FormRegister();
            frmRegister.ShowDialog(this);
            // The Register item and its separator stay visible only while the key is still
            // temporary.
            toolStripMenuItemRegister.Visible = Configuration.Storage.IsTemporaryLicenseKey;
            registerAlravioMonitorExpressToolStripMenuItem.Visible = Configuration.Storage.IsTemporaryLicenseKey;
        }

		/// <summary>
		/// Enables menu items from the selection. Start and Stop need a status in the registry:
		/// Stop requires "Listening" and Start requires any other status. Edit, Delete, Activate
		/// and Deactivate need only a selection.
		/// </summary>
		private void listViewNetworks_Click(object sender, EventArgs e)
		{
            try
            {
                Alravio.Listener.Listener listener = GetSelectedListener();

                bool isSelected = (listener != null);
                bool isCreated = false;
                bool isListening = false;

                if (isSelected)
                {
                    // For example, status "Closed" gives isCreated true and isListening false, so
                    // Start is enabled and Stop is disabled. Status "" leaves both disabled.
                    // Status "Listening" enables only Stop.
                    if (Status(this.InternalName) != "")
                        isCreated = true;
                    if (isCreated)
                        isListening = (Status(this.InternalName) == "Listening");
                }

                // Each chained assignment sets a context-menu item and its Edit-menu twin to the
                // same value.
                stopToolStripMenuItem.Enabled = stopListenerToolStripMenuItem3.Enabled = isSelected && isCreated == true && isListening;
                startToolStripMenuItem.Enabled = startListenerToolStripMenuItem3.Enabled = isSelected && isCreated == true && !isListening;
                // edittoolStripMenuItem is the top-level Edit menu itself. With no valid selection
                // the whole Edit menu is disabled, including Copy and Paste.
                edittoolStripMenuItem.Enabled = editToolStripMenuItem1.Enabled = isSelected;
                activateAndStartToolStripMenuItem1.Enabled = deleteToolStripMenuItem1.Enabled = deleteToolStripMenuItem.Enabled = isSelected;
                activateAndStartToolStripMenuItem.Enabled = activateToolStripMenuItem1.Enabled = activateToolStripMenuItem.Enabled = isSelected;
                deactivateToolStripMenuItem1.Enabled = deactivateToolStripMenuItem.Enabled = isSelected;

                // The service items follow whether the service is running or installed. They stay
                // hidden because the designer sets Visible to false.
                stopAlravioIDSMonitoringToolStripMenuItem.Enabled = Configuration.AlravioAuditService.IsServiceRunning;
                restartEnzotoolStripMenuItem.Enabled = Configuration.AlravioAuditService.IsServiceFound;
            }
            catch (Exception ex) { Log.LogError(Main.ERR_U1009 + ex.Message); }
		}

        /// <summary>
        /// The four 'sa' activity handlers differ only in the day count. A failure is logged under
        /// U1012 and not shown to the user.
        /// </summary>
        private void last7DaysSAReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSAReport(7);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void last14DaysSAReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSAReport(14);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void last30DaysSAReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSAReport(30);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void last90DaysSAReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ShowSAReport(90);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        

        private void userActivityToolStripMenuItem1_Click(object sender, EventArgs e)
        {
             try
            {
                // The picker is modal. Its Filter is read only when the user confirms with OK.
                Alravio.UI.ReportPickUserDate frm = new ReportPickUserDate();
                frm.ShowDialog(this);

                if (frm.DialogResult == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Repainting the form here clears the area the dialog covered before the
                    // report loads, which may block for a while.
                    this.Refresh();

                    Alravio.UI.Reports.SAAuditReport report = new Alravio.UI.Reports.SAAuditReport();
                    // This overload takes the picker's filter instead of a day count, unlike
                    // ShowSAReport.
                    report.SetDatasource(frm.Filter);
                    report.ShowPreview();

                    this.Refresh();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void serverAliasesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The aliases dialog is modal and returns nothing to this form. Errors opening it
                // are logged under U1013.
                Alravio.UI.ServerAliases frm = new ServerAliases();
                frm.ShowDialog(this);
                
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1013 + ex.Message);
            }
        }

        private void logoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors opening the logo dialog are logged under U1014 and not shown.
                Logo frm = new Logo();
                frm.ShowDialog(this);   
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1014 + ex.Message);
            }
        }
        /// <summary>
        /// daysBack 0 is used by the Today items and 7 by the Last 7 Days items. The object access
        /// reports pass true for showSuccessOnly and the failed object access reports pass false.
        /// </summary>
        private void ShowObjectsReport(int daysBack, String logins, bool showSuccessOnly)
        {
           
                // There is no try here. The calling menu handlers catch and log any failure under
                // U1012.
                Cursor.Current = Cursors.WaitCursor;
                this.Refresh();

                // The same report class serves both failed and successful object access. Only the
                // third argument differs.
                Alravio.UI.Reports.FailedObjectsReport report = new FailedObjectsReport();
                report.SetDatasource(daysBack, logins, showSuccessOnly);
                report.ShowPreview();

                this.Refresh();
                Cursor.Current = Cursors.Default;
            

        }
        /// <summary>
        /// The third argument false selects failed logins. ShowLoginsReport passes true for all
        /// logins.
        /// </summary>
        private void ShowFailedLoginsReport(int daysBack, String logins)
        {
           
                // Like ShowObjectsReport, this leaves error handling to the menu handlers that
                // call it.
                Cursor.Current = Cursors.WaitCursor;
                this.Refresh();

                Alravio.UI.Reports.FailedLoginsReport report = new FailedLoginsReport();
                report.SetDatasource(daysBack, logins, false);
                report.ShowPreview();

                this.Refresh();
                Cursor.Current = Cursors.Default;
           

        }
        private void ShowLoginsReport(int daysBack, String logins)
        {
            
            Cursor.Current = Cursors.WaitCursor;
            this.Refresh();

            Alravio.UI.Reports.FailedLoginsReport report = new FailedLoginsReport();
            report.SetDatasource(daysBack, logins, true);
            report.ShowPreview();

            this.Refresh();
            Cursor.Current = Cursors.Default;
     
        }
        /// <summary>
        /// Shows the 'sa' activity report for the last daysBack days (7, 14, 30 or 90 from the
        /// menu).
        /// </summary>
        private void ShowSAReport(int daysBack)
        {
           
                // daysBack is passed straight to the report. No range check is made here.
                Cursor.Current = Cursors.WaitCursor;
                this.Refresh();

                Alravio.UI.Reports.SAAuditReport report = new SAAuditReport();
                report.SetDatasource(daysBack);
                report.ShowPreview();

                this.Refresh();
                Cursor.Current = Cursors.Default;
           

        }
        private void todayToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // The Today items pass 0 days back, and every fixed-range report item passes an
                // empty logins string.
                this.ShowFailedLoginsReport(0,"");
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void last7DaysToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowFailedLoginsReport(7, "");
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void customToolStripMenuItem1_Click(object sender, EventArgs e)
        {
             try
            {
                Alravio.UI.ReportPickUserDate frm = new ReportPickUserDate();
                // Setting Text before ShowDialog gives the shared picker a title that matches the
                // report it feeds.
                frm.Text = "Custom Failed Login Report";
                frm.ShowDialog(this);

                if (frm.DialogResult == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.Refresh();

                    Alravio.UI.Reports.FailedLoginsReport report = new Alravio.UI.Reports.FailedLoginsReport();
                    // false selects failed logins, matching the fixed-range Failed Logins items.
                    report.SetDatasource(frm.Filter, false);
                    report.ShowPreview();
                    
                    this.Refresh();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
       
        }

        private void todayToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowLoginsReport(0 , "");
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void last7DaysToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowLoginsReport(7, "");
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void customToolStripMenuItem2_Click(object sender, EventArgs e)
        {
           try
            {
                Alravio.UI.ReportPickUserDate frm = new ReportPickUserDate();
                frm.Text = "Custom Login Report";
                frm.ShowDialog(this);

                if (frm.DialogResult == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.Refresh();

                    Alravio.UI.Reports.FailedLoginsReport report = new Alravio.UI.Reports.FailedLoginsReport();
                    // true selects all logins, matching ShowLoginsReport.
                    report.SetDatasource(frm.Filter, true);
                    report.ShowPreview();
                    
                    this.Refresh();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void todayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The Failed Object Access items pass false for showSuccessOnly.
                this.ShowObjectsReport(0, "", false);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void last7DaysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowObjectsReport(7, "", false);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void customToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Alravio.UI.ReportPickUserDate frm = new ReportPickUserDate();
                frm.Text = "Custom Failed Object Access Report";
                frm.ShowDialog(this);

                if (frm.DialogResult == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.Refresh();

                    Alravio.UI.Reports.FailedObjectsReport report = new Alravio.UI.Reports.FailedObjectsReport();
                    // false keeps this custom report consistent with the fixed-range Failed Object
                    // Access items.
                    report.SetDatasource(frm.Filter, false);
                    report.ShowPreview();
                    
                    this.Refresh();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void todayToolStripMenuItem3_Click(object sender, EventArgs e)
        {
             try
            {
                // The Object Access items pass true for showSuccessOnly.
                this.ShowObjectsReport(0, "", true);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void last7DaysToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowObjectsReport(7, "", true);
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }

        private void customToolStripMenuItem3_Click(object sender, EventArgs e)
        {
           try
            {
                Alravio.UI.ReportPickUserDate frm = new ReportPickUserDate();
                frm.Text = "Custom Object Access Report";
                frm.ShowDialog(this);

                if (frm.DialogResult == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.Refresh();

                    Alravio.UI.Reports.FailedObjectsReport report = new Alravio.UI.Reports.FailedObjectsReport();
                    // true matches the fixed-range Object Access items.
                    report.SetDatasource(frm.Filter, true);
                    report.ShowPreview();
                   
                    this.Refresh();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.LogError( Main.ERR_U1012 + ex.Message);
            }
        }
        #region Refresh list
        /// <summary>
        /// The two view buttons act as a radio pair. Checking one unchecks the other, and the
        /// matching list is brought to the front of the shared panel.
        /// </summary>
        private void toolStripButtonListener_Click(object sender, EventArgs e)
        {
            // CheckOnClick toggles the button before Click is raised, so clicking an already
            // checked button would uncheck it. Setting both states here keeps exactly one button
            // checked.
            toolStripButtonSelfAudit.Checked = false;
            toolStripButtonListener.Checked = true;       
            // Only the z-order changes. Both views keep loading in the background, and the status
            // label follows on the next timer tick.
            monitorListView1.BringToFront();
        }


        private void toolStripButtonSelfAudit_Click(object sender, EventArgs e)
        {
            toolStripButtonSelfAudit.Checked = true;
            toolStripButtonListener.Checked = false;
            // Bringing this view to the front hides the listener activity view, which stays docked
            // underneath.
            selfAuditListView1.BringToFront();

        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The settings dialog is created for each use, so it starts from the values passed to
            // LoadData and not from a previous session.
            EVVAREX.Express.UI.FormSettings frm = new EVVAREX.Express.UI.FormSettings();

            // The self-audit view has no application, object, server or event filters. It sends
            // empty strings, and -1 for the event class, which also means no event filter in the
            // listener view. The final argument tells the dialog which view it is editing.
            if (IsCurrentViewListerActivity )
                frm.LoadData(   monitorListView1.IsToday, monitorListView1.FromDate , 
                    monitorListView1.ToDate, monitorListView1.FilterUser, monitorListView1.FilterApp,  monitorListView1.FilterHost  , 
                    monitorListView1.FilterObject, monitorListView1.FilterText, monitorListView1.FilterSQLServer , 
                monitorListView1.FilterEvent , false);
            else
                frm.LoadData(   selfAuditListView1.IsToday, selfAuditListView1.FromDate , 
                    selfAuditListView1.ToDate, selfAuditListView1.FilterUser, "",  selfAuditListView1.FilterHost  , 
                    "", selfAuditListView1.FilterText, "" , 
                -1 , true);
            // Owned by this form and modal, so the timer's status refreshes are the only updates
            // that run while it is open.
            frm.ShowDialog(this );

            if (frm.DialogResult == DialogResult.OK)
            {
                monitorListView1.IsToday = frm.IsToday ;
                // The date range and the filters the two views share are written to both views,
                // whichever view was open.
                selfAuditListView1.IsToday = frm.IsToday;
                // The dates are copied only for a custom range. In the Today mode the views keep
                // their old FromDate and ToDate.
                if (!frm.IsToday)
                {
                    monitorListView1.FromDate = frm.FromDate;
                    monitorListView1.ToDate = frm.ToDate;

                    selfAuditListView1.FromDate = frm.FromDate;
                    selfAuditListView1.ToDate = frm.ToDate;
                }
                monitorListView1.FilterSQLServer = frm.FilterSQLServer;
                monitorListView1.FilterText = frm.FilterText;
                monitorListView1.FilterUser = frm.FilterUser;
                monitorListView1.FilterObject = frm.FilterObject;
                monitorListView1.FilterHost  = frm.FilterHost;
                monitorListView1.FilterApp = frm.FilterApp ;
                monitorListView1.FilterEvent = frm.FilterEventClass;
                selfAuditListView1.FilterText = frm.FilterText;
                selfAuditListView1.FilterUser = frm.FilterUser;
                selfAuditListView1.FilterHost = frm.FilterHost;

                // These two check marks record the mode. viewAllToolStripMenuItem_Click resets
                // only while the filter item is checked.
                filterToolStripMenuItem.Checked = true;
                viewAllToolStripMenuItem.Checked = false;

                // The views are forced to reload so the new filter takes effect immediately.
                RefreshMonitor(true);
            }
            else
            {
                // On cancel, the filter item's check is restored to the opposite of View Today,
                // because CheckOnClick has already toggled it.
                filterToolStripMenuItem.Checked = !viewAllToolStripMenuItem.Checked;
            }

        }

        private void viewAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Resetting happens only while a filter is active. It returns both views to today's
            // events and clears every filter, with -1 for the event class.
            if (filterToolStripMenuItem.Checked)
            {
                filterToolStripMenuItem.Checked = false;
                viewAllToolStripMenuItem.Checked = true;
                // Only IsToday is reset. FromDate and ToDate keep the last custom range, which is
                // ignored while IsToday is true.
                monitorListView1.IsToday = true;

                selfAuditListView1.IsToday = true;

                monitorListView1.FilterSQLServer = "";
                monitorListView1.FilterText = "";
                monitorListView1.FilterUser = "";
                monitorListView1.FilterObject = "";
                monitorListView1.FilterHost = "";
                monitorListView1.FilterApp = "";
                monitorListView1.FilterEvent = -1;

                selfAuditListView1.FilterText = "";
                selfAuditListView1.FilterUser = "";
                selfAuditListView1.FilterHost = "";
       

                // The reload stops both views and loads them again with the cleared filters.
                RefreshMonitor(true);
            }
        }

        private void registerDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
               // Errors from the add-server dialog are logged with the Error entry type and also
               // shown to the user.
               FormAddServer frm = new FormAddServer();
               frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Log.LogError(ex.Message, System.Diagnostics.EventLogEntryType.Error);
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void manageDatabaseServersToolStripMenuItem_Click(object sender, EventArgs e)
        {     
            try
            {
                // Unlike the register handler, a failure here is only logged.
                FormDefineServers frm = new FormDefineServers();
                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Log.LogError(ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion

        private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
             try
            {
                // Nothing is copied when the selected row does not resolve to a listener.
                Alravio.Listener.Listener listener = GetSelectedListener();
                if (listener != null)
                {
                    // The listener object itself goes on the clipboard. Passing false means it is
                    // not kept after the application exits. It is wrapped in a DataObject, as
                    // Mono's clipboard keeps a bare object under no format.
                    Clipboard.SetDataObject(new DataObject(listener),false);

                }
            }
            catch (Exception ex)
            {
                Log.LogError(ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void pasteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // The paste is skipped when the clipboard holds no listener.
                Alravio.Listener.Listener pasted = (Alravio.Listener.Listener)Clipboard.GetDataObject().GetData(typeof(Alravio.Listener.Listener));
                if (pasted != null)
                {
                    String id = pasted.ID;
                    // The new GUID becomes the copy's internal name and the prefix of its
                    // event-class file in the startup folder.
                    String guid = Guid.NewGuid().ToString();
                    // The pasted copy is saved under the same predefined server GUID as its
                    // source, looked up from the pasted object.
                    String predefinedId = Configuration.PredefinedServers.Get(pasted).Guid;
                    // The configuration is loaded once, and the uniqueness loop below checks every
                    // candidate ID against this snapshot.
                    Alravio.Listener.ListenerMgr configured = Configuration.Storage.GetListenerManagerFromConfig();
                    
                    // A "*" is appended until the ID is unique. For example, "Main" becomes
                    // "Main*", or "Main**" if "Main*" already exists.
                    while (configured.GetListener(pasted.ID) != null)
                        pasted.ID = pasted.ID + "*";
                    // The copy keeps the source's predefined server GUID and is saved under the
                    // new internal name. It is then registered with AddListener but not started.
                    Configuration.Storage.SaveListenerManagerConfig(pasted, Application.StartupPath + @"\" + guid + "_evtclass.sxp", false, guid, predefinedId);
                    Command.ICommand start = new Command.AddListener(guid);
                    start.Post();
                    // The event uses the possibly renamed ID. For example, a copy of "Main" stored
                    // under a new GUID is recorded as "Main*(<guid>)".
                    Configuration.SelfAuditEvents.StoreEvent(Configuration.SelfAuditEvents.SelfAudit.ListenerAdded, pasted.ID + "(" + guid + ")");
                    // The grid is rebuilt so the copy appears as a new row, in its inactive,
                    // not-started state.
                    RefreshUI();
                }
            }
            catch (Exception ex)
            {
                Log.LogError(ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void selfAuditReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
             try
            {
                Alravio.UI.ReportPickUserDate frm = new ReportPickUserDate();
                frm.Text = "Self Audit Report";
                frm.ShowDialog(this);

                if (frm.DialogResult == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.Refresh();

                    // Unlike the user activity report, this uses ActivityAuditReport with the
                    // picker's filter.
                    Alravio.UI.Reports.ActivityAuditReport report = new Alravio.UI.Reports.ActivityAuditReport();
                    report.SetDatasource(frm.Filter);
                    report.ShowPreview();
                    
                    this.Refresh();
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.LogError(Main.ERR_U1012 + ex.Message);
            }
        }



        /// <summary>
        /// After the logging settings are saved, every active listener's logger is restarted and
        /// recorded as a ListenerStarted event. Inactive listeners are left as they are. Cancel
        /// changes nothing.
        /// </summary>
        private void loggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormLogger frm = new FormLogger();
            // The listener list is loaded before the dialog opens, so the loop below works on the
            // listeners as they were configured beforehand.
            Alravio.Listener.ListenerMgr mgr = Configuration.Storage.GetListenerManagerFromConfig();
            
            frm.ShowDialog(this);            
            if (frm.DialogResult == DialogResult.Cancel)
                return;
            
            foreach (Alravio.Listener.Listener listener in mgr.Listeners)
            {
                String instName = Configuration.Storage.GetInternalNameFromID(listener.ID);
                String status = Status(instName);
                bool active = Configuration.Storage.IsActive(listener);
                if (active)
                { 
                    // Only the logger is restarted, addressed by internal name. Listeners that are
                    // not active get no command and no self-audit event.
                    Command.ICommand restart = new Command.RestartLogger(instName);                                                                                    
                    restart.Post();
                    Configuration.SelfAuditEvents.StoreEvent(Configuration.SelfAuditEvents.SelfAudit.ListenerStarted,
                        Configuration.Storage.GetIDFromInternalName(instName) + "(" + instName + ")");
                    
                }
                // A forced reload stops and reloads both event views. It runs once per listener,
                // whether or not that listener is active.
                RefreshMonitor(true);
            }
            // The grid is rebuilt once, after every listener has been handled.
            RefreshUI();
        }

        private void sMTPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSMTP frm = new FormSMTP();
            Alravio.Listener.ListenerMgr mgr = Configuration.Storage.GetListenerManagerFromConfig();
            
            frm.ShowDialog(this);            
            if (frm.DialogResult == DialogResult.Cancel)
                return;

            // post smtp update
            Command.ICommand updateSmtp = new Command.UpdateSmtp();
            // This command takes no listener name, so one post covers the whole service, unlike
            // RestartLogger.
            updateSmtp.Post();
            // The grid is rebuilt after the SMTP settings are posted, though only the service is
            // affected.
            RefreshUI();
        }

        private void syslogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSyslog frm = new FormSyslog();
            Alravio.Listener.ListenerMgr mgr = Configuration.Storage.GetListenerManagerFromConfig();
            frm.ShowDialog(this);
           
            if (frm.DialogResult == DialogResult.Cancel)
                return;
            
            // post syslog update
            Command.ICommand updateSyslog = new Command.UpdateSyslog();

            // Posted only when the dialog was not cancelled, so syslog settings reach the service
            // once they are saved.
            updateSyslog.Post();
            // Rebuilds the grid after the syslog update, matching the SMTP handler.
            RefreshUI();
        }

        private void Main_Load(object sender, EventArgs e)
        {

        }



        #region Windows Form Designer generated code
        /// <summary>
        /// components holds the timer, image lists and context menu. The controls added to the form
        /// are released by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// On the finalizer path (disposing false), managed components are left alone and only
			// the base class runs.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds every control, menu and event hook. The sample row added to listViewNetworks here
		/// is removed by RefreshUI's Clear before any real rows are added.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Main Listener",
            "host.example, 9550",
            "host.example, 9550",
            "LogData",
            "Yes",
            "Listening",
            "2007-03-02 3:27:00 PM"}, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.listViewNetworks = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.imageList4 = new System.Windows.Forms.ImageList(this.components);
            this.monitorListView1 = new Alravio.UI.MonitorListView();
            this.selfAuditListView1 = new Alravio.UI.SelfAuditListView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonListener = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSelfAudit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonDisplay = new System.Windows.Forms.ToolStripDropDownButton();
            this.viewAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newListenerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            this.registerDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageDatabaseServersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.stopAlravioIDSMonitoringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartEnzotoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.edittoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startListenerToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.stopListenerToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateAndStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deactivateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sMTPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syslogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last7DaysSAReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last14DaysSAReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last30DaysSAReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last90DaysSAReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.failedLoginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.failedLoginsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.todayToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.last7DaysToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.loginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.todayToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.last7DaysToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.objectAccessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.failedObjectAccessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.todayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last7DaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.objectAccessToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.todayToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.last7DaysToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.userActivityToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.selfAuditReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
            this.serverAliasesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.registerAlravioMonitorExpressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRegister = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripRegistered = new System.Windows.Forms.ToolStripStatusLabel();
            this.connectedtoolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripAlravioName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripIP = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerLog = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.editToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.activateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.activateAndStartToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deactivateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 24);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.listViewNetworks);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.monitorListView1);
            this.splitContainer.Panel2.Controls.Add(this.selfAuditListView1);
            this.splitContainer.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 22);
            this.splitContainer.Size = new System.Drawing.Size(885, 373);
            this.splitContainer.SplitterDistance = 100;
            this.splitContainer.TabIndex = 31;
            // 
            // listViewNetworks
            // 
            this.listViewNetworks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewNetworks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5,
            this.columnHeader4,
            this.columnHeader6,
            this.columnHeader7});
            this.listViewNetworks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewNetworks.FullRowSelect = true;
            this.listViewNetworks.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewNetworks.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listViewNetworks.Location = new System.Drawing.Point(0, 0);
            this.listViewNetworks.Margin = new System.Windows.Forms.Padding(0);
            this.listViewNetworks.MultiSelect = false;
            this.listViewNetworks.Name = "listViewNetworks";
            this.listViewNetworks.Size = new System.Drawing.Size(885, 100);
            this.listViewNetworks.SmallImageList = this.imageList4;
            this.listViewNetworks.TabIndex = 31;
            this.listViewNetworks.UseCompatibleStateImageBehavior = false;
            this.listViewNetworks.View = System.Windows.Forms.View.Details;
            this.listViewNetworks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewNetworks_MouseClick);
            this.listViewNetworks.DoubleClick += new System.EventHandler(this.listViewNetworks_DoubleClick);
            this.listViewNetworks.Click += new System.EventHandler(this.listViewNetworks_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 110;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Listen DB";
            this.columnHeader2.Width = 110;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Log DB";
            this.columnHeader3.Width = 110;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Log Table";
            this.columnHeader5.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Active";
            this.columnHeader4.Width = 50;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Status";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Last Update";
            this.columnHeader7.Width = 140;
            // 
            // imageList4
            // 
            this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
            this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList4.Images.SetKeyName(0, "");
            this.imageList4.Images.SetKeyName(1, "");
            this.imageList4.Images.SetKeyName(2, "");
            this.imageList4.Images.SetKeyName(3, "");
            // 
            // monitorListView1
            // 
            this.monitorListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.monitorListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monitorListView1.FilterApp = "";
            this.monitorListView1.FilterEvent = -1;
            this.monitorListView1.FilterHost = "";
            this.monitorListView1.FilterObject = "";
            this.monitorListView1.FilterSQLServer = "";
            this.monitorListView1.FilterText = "";
            this.monitorListView1.FilterUser = "";
            this.monitorListView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monitorListView1.FromDate = new System.DateTime(2007, 4, 16, 1, 30, 14, 203);
            this.monitorListView1.FullRowSelect = true;
            this.monitorListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.monitorListView1.IsToday = true;
            this.monitorListView1.Location = new System.Drawing.Point(0, 25);
            this.monitorListView1.MultiSelect = false;
            this.monitorListView1.Name = "monitorListView1";
            this.monitorListView1.Size = new System.Drawing.Size(885, 222);
            this.monitorListView1.SmallImageList = this.imageList4;
            this.monitorListView1.TabIndex = 1;
            this.monitorListView1.ToDate = new System.DateTime(2007, 4, 16, 1, 30, 14, 203);
            this.monitorListView1.UseCompatibleStateImageBehavior = false;
            this.monitorListView1.View = System.Windows.Forms.View.Details;
            this.monitorListView1.VirtualMode = true;
            this.monitorListView1.DoubleClick += new System.EventHandler(this.monitorListView1_DoubleClick);
            // 
            // selfAuditListView1
            // 
            this.selfAuditListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.selfAuditListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selfAuditListView1.FilterHost = "";
            this.selfAuditListView1.FilterText = "";
            this.selfAuditListView1.FilterUser = "";
            this.selfAuditListView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selfAuditListView1.FromDate = new System.DateTime(2007, 8, 13, 21, 52, 21, 375);
            this.selfAuditListView1.FullRowSelect = true;
            this.selfAuditListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.selfAuditListView1.IsToday = true;
            this.selfAuditListView1.Location = new System.Drawing.Point(0, 25);
            this.selfAuditListView1.MultiSelect = false;
            this.selfAuditListView1.Name = "selfAuditListView1";
            this.selfAuditListView1.Size = new System.Drawing.Size(885, 222);
            this.selfAuditListView1.TabIndex = 1;
            this.selfAuditListView1.ToDate = new System.DateTime(2007, 8, 13, 21, 52, 21, 375);
            this.selfAuditListView1.UseCompatibleStateImageBehavior = false;
            this.selfAuditListView1.View = System.Windows.Forms.View.Details;
            this.selfAuditListView1.VirtualMode = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonListener,
            this.toolStripSeparator3,
            this.toolStripButtonSelfAudit,
            this.toolStripSeparator4,
            this.toolStripDropDownButtonDisplay});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(885, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonListener
            // 
            this.toolStripButtonListener.Checked = true;
            this.toolStripButtonListener.CheckOnClick = true;
            this.toolStripButtonListener.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonListener.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonListener.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonListener.Image")));
            this.toolStripButtonListener.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonListener.Name = "toolStripButtonListener";
            this.toolStripButtonListener.Size = new System.Drawing.Size(88, 22);
            this.toolStripButtonListener.Text = "Listener Activity";
            this.toolStripButtonListener.Click += new System.EventHandler(this.toolStripButtonListener_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSelfAudit
            // 
            this.toolStripButtonSelfAudit.CheckOnClick = true;
            this.toolStripButtonSelfAudit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSelfAudit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelfAudit.Image")));
            this.toolStripButtonSelfAudit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSelfAudit.Name = "toolStripButtonSelfAudit";
            this.toolStripButtonSelfAudit.Size = new System.Drawing.Size(57, 22);
            this.toolStripButtonSelfAudit.Text = "Self Audit";
            this.toolStripButtonSelfAudit.Click += new System.EventHandler(this.toolStripButtonSelfAudit_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButtonDisplay
            // 
            this.toolStripDropDownButtonDisplay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewAllToolStripMenuItem,
            this.toolStripMenuItem11,
            this.filterToolStripMenuItem});
            this.toolStripDropDownButtonDisplay.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonDisplay.Image")));
            this.toolStripDropDownButtonDisplay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonDisplay.Name = "toolStripDropDownButtonDisplay";
            this.toolStripDropDownButtonDisplay.Size = new System.Drawing.Size(83, 22);
            this.toolStripDropDownButtonDisplay.Text = "Display Mode";
            // 
            // viewAllToolStripMenuItem
            // 
            this.viewAllToolStripMenuItem.Checked = true;
            this.viewAllToolStripMenuItem.CheckOnClick = true;
            this.viewAllToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewAllToolStripMenuItem.Name = "viewAllToolStripMenuItem";
            this.viewAllToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.viewAllToolStripMenuItem.Text = "View Today\'s Events";
            this.viewAllToolStripMenuItem.Click += new System.EventHandler(this.viewAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(180, 6);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.CheckOnClick = true;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.filterToolStripMenuItem.Text = "Filter...";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.edittoolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(885, 24);
            this.menuStrip1.TabIndex = 32;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Click += new System.EventHandler(this.menuStrip1_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newListenerToolStripMenuItem,
            this.toolStripMenuItem15,
            this.registerDatabaseToolStripMenuItem,
            this.manageDatabaseServersToolStripMenuItem,
            this.toolStripMenuItem2,
            this.stopAlravioIDSMonitoringToolStripMenuItem,
            this.restartEnzotoolStripMenuItem,
            this.toolStripMenuItem5,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newListenerToolStripMenuItem
            // 
            this.newListenerToolStripMenuItem.Name = "newListenerToolStripMenuItem";
            this.newListenerToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.newListenerToolStripMenuItem.Text = "&New Listener...";
            this.newListenerToolStripMenuItem.Click += new System.EventHandler(this.newListenerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(238, 6);
            // 
            // registerDatabaseToolStripMenuItem
            // 
            this.registerDatabaseToolStripMenuItem.Name = "registerDatabaseToolStripMenuItem";
            this.registerDatabaseToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.registerDatabaseToolStripMenuItem.Text = "&Register Database Server...";
            this.registerDatabaseToolStripMenuItem.Click += new System.EventHandler(this.registerDatabaseToolStripMenuItem_Click);
            // 
            // manageDatabaseServersToolStripMenuItem
            // 
            this.manageDatabaseServersToolStripMenuItem.Name = "manageDatabaseServersToolStripMenuItem";
            this.manageDatabaseServersToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.manageDatabaseServersToolStripMenuItem.Text = "Manage &Database Servers...";
            this.manageDatabaseServersToolStripMenuItem.Click += new System.EventHandler(this.manageDatabaseServersToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(238, 6);
            // 
            // stopAlravioIDSMonitoringToolStripMenuItem
            // 
            this.stopAlravioIDSMonitoringToolStripMenuItem.Name = "stopAlravioIDSMonitoringToolStripMenuItem";
            this.stopAlravioIDSMonitoringToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.stopAlravioIDSMonitoringToolStripMenuItem.Text = "Stop Alravio &Monitoring Service";
            this.stopAlravioIDSMonitoringToolStripMenuItem.Visible = false;
            this.stopAlravioIDSMonitoringToolStripMenuItem.Click += new System.EventHandler(this.stopAlravioIDSMonitoringToolStripMenuItem_Click);
            // 
            // restartEnzotoolStripMenuItem
            // 
            this.restartEnzotoolStripMenuItem.Name = "restartEnzotoolStripMenuItem";
            this.restartEnzotoolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.restartEnzotoolStripMenuItem.Text = "&Start/Restart Alravio Audit Service";
            this.restartEnzotoolStripMenuItem.Visible = false;
            this.restartEnzotoolStripMenuItem.Click += new System.EventHandler(this.restartEnzotoolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(238, 6);
            this.toolStripMenuItem5.Visible = false;
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // edittoolStripMenuItem
            // 
            this.edittoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startListenerToolStripMenuItem3,
            this.stopListenerToolStripMenuItem3,
            this.toolStripMenuItem12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem7,
            this.editToolStripMenuItem1,
            this.toolStripMenuItem1,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem8,
            this.activateToolStripMenuItem,
            this.activateAndStartToolStripMenuItem,
            this.deactivateToolStripMenuItem});
            this.edittoolStripMenuItem.Name = "edittoolStripMenuItem";
            this.edittoolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.edittoolStripMenuItem.Text = "&Edit";
            // 
            // startListenerToolStripMenuItem3
            // 
            this.startListenerToolStripMenuItem3.Name = "startListenerToolStripMenuItem3";
            this.startListenerToolStripMenuItem3.Size = new System.Drawing.Size(173, 22);
            this.startListenerToolStripMenuItem3.Text = "Star&t";
            this.startListenerToolStripMenuItem3.Click += new System.EventHandler(this.startListenerToolStripMenuItem3_Click);
            // 
            // stopListenerToolStripMenuItem3
            // 
            this.stopListenerToolStripMenuItem3.Name = "stopListenerToolStripMenuItem3";
            this.stopListenerToolStripMenuItem3.Size = new System.Drawing.Size(173, 22);
            this.stopListenerToolStripMenuItem3.Text = "&Stop";
            this.stopListenerToolStripMenuItem3.Click += new System.EventHandler(this.stopListenerToolStripMenuItem3_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(170, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(170, 6);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
            this.editToolStripMenuItem1.Text = "&Edit...";
            this.editToolStripMenuItem1.Click += new System.EventHandler(this.editToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(170, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.deleteToolStripMenuItem.Text = "&Delete...";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click_1);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(170, 6);
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            this.activateToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.activateToolStripMenuItem.Text = "&Activate";
            this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
            // 
            // activateAndStartToolStripMenuItem
            // 
            this.activateAndStartToolStripMenuItem.Name = "activateAndStartToolStripMenuItem";
            this.activateAndStartToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.activateAndStartToolStripMenuItem.Text = "A&ctivate and Start";
            this.activateAndStartToolStripMenuItem.Click += new System.EventHandler(this.activateAndStartToolStripMenuItem_Click);
            // 
            // deactivateToolStripMenuItem
            // 
            this.deactivateToolStripMenuItem.Name = "deactivateToolStripMenuItem";
            this.deactivateToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.deactivateToolStripMenuItem.Text = "Deacti&vate";
            this.deactivateToolStripMenuItem.Click += new System.EventHandler(this.deactivateToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loggingToolStripMenuItem,
            this.sMTPToolStripMenuItem,
            this.syslogToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // loggingToolStripMenuItem
            // 
            this.loggingToolStripMenuItem.Name = "loggingToolStripMenuItem";
            this.loggingToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.loggingToolStripMenuItem.Text = "Logging...";
            this.loggingToolStripMenuItem.Click += new System.EventHandler(this.loggingToolStripMenuItem_Click);
            // 
            // sMTPToolStripMenuItem
            // 
            this.sMTPToolStripMenuItem.Name = "sMTPToolStripMenuItem";
            this.sMTPToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.sMTPToolStripMenuItem.Text = "SMTP...";
            this.sMTPToolStripMenuItem.Click += new System.EventHandler(this.sMTPToolStripMenuItem_Click);
            // 
            // syslogToolStripMenuItem
            // 
            this.syslogToolStripMenuItem.Name = "syslogToolStripMenuItem";
            this.syslogToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.syslogToolStripMenuItem.Text = "Syslog...";
            this.syslogToolStripMenuItem.Click += new System.EventHandler(this.syslogToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userActivityToolStripMenuItem,
            this.failedLoginsToolStripMenuItem,
            this.objectAccessToolStripMenuItem,
            this.toolStripMenuItem10,
            this.userActivityToolStripMenuItem1,
            this.toolStripMenuItem9,
            this.selfAuditReportToolStripMenuItem,
            this.toolStripMenuItem14,
            this.serverAliasesToolStripMenuItem,
            this.logoToolStripMenuItem});
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.reportsToolStripMenuItem.Text = "Reports";
            // 
            // userActivityToolStripMenuItem
            // 
            this.userActivityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.last7DaysSAReportToolStripMenuItem,
            this.last14DaysSAReportToolStripMenuItem,
            this.last30DaysSAReportToolStripMenuItem,
            this.last90DaysSAReportToolStripMenuItem});
            this.userActivityToolStripMenuItem.Name = "userActivityToolStripMenuItem";
            this.userActivityToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.userActivityToolStripMenuItem.Text = "\'sa\' Activity";
            // 
            // last7DaysSAReportToolStripMenuItem
            // 
            this.last7DaysSAReportToolStripMenuItem.Name = "last7DaysSAReportToolStripMenuItem";
            this.last7DaysSAReportToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.last7DaysSAReportToolStripMenuItem.Text = "Last 7 days";
            this.last7DaysSAReportToolStripMenuItem.Click += new System.EventHandler(this.last7DaysSAReportToolStripMenuItem_Click);
            // 
            // last14DaysSAReportToolStripMenuItem
            // 
            this.last14DaysSAReportToolStripMenuItem.Name = "last14DaysSAReportToolStripMenuItem";
            this.last14DaysSAReportToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.last14DaysSAReportToolStripMenuItem.Text = "Last 14 days";
            this.last14DaysSAReportToolStripMenuItem.Click += new System.EventHandler(this.last14DaysSAReportToolStripMenuItem_Click);
            // 
            // last30DaysSAReportToolStripMenuItem
            // 
            this.last30DaysSAReportToolStripMenuItem.Name = "last30DaysSAReportToolStripMenuItem";
            this.last30DaysSAReportToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.last30DaysSAReportToolStripMenuItem.Text = "Last 30 days";
            this.last30DaysSAReportToolStripMenuItem.Click += new System.EventHandler(this.last30DaysSAReportToolStripMenuItem_Click);
            // 
            // last90DaysSAReportToolStripMenuItem
            // 
            this.last90DaysSAReportToolStripMenuItem.Name = "last90DaysSAReportToolStripMenuItem";
            this.last90DaysSAReportToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.last90DaysSAReportToolStripMenuItem.Text = "Last 90 days";
            this.last90DaysSAReportToolStripMenuItem.Click += new System.EventHandler(this.last90DaysSAReportToolStripMenuItem_Click);
            // 
            // failedLoginsToolStripMenuItem
            // 
            this.failedLoginsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.failedLoginsToolStripMenuItem1,
            this.loginsToolStripMenuItem});
            this.failedLoginsToolStripMenuItem.Name = "failedLoginsToolStripMenuItem";
            this.failedLoginsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.failedLoginsToolStripMenuItem.Text = "Login Activity";
            // 
            // failedLoginsToolStripMenuItem1
            // 
            this.failedLoginsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.todayToolStripMenuItem1,
            this.last7DaysToolStripMenuItem1,
            this.customToolStripMenuItem1});
            this.failedLoginsToolStripMenuItem1.Name = "failedLoginsToolStripMenuItem1";
            this.failedLoginsToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.failedLoginsToolStripMenuItem1.Text = "Failed Logins";
            // 
            // todayToolStripMenuItem1
            // 
            this.todayToolStripMenuItem1.Name = "todayToolStripMenuItem1";
            this.todayToolStripMenuItem1.Size = new System.Drawing.Size(141, 22);
            this.todayToolStripMenuItem1.Text = "Today";
            this.todayToolStripMenuItem1.Click += new System.EventHandler(this.todayToolStripMenuItem1_Click);
            // 
            // last7DaysToolStripMenuItem1
            // 
            this.last7DaysToolStripMenuItem1.Name = "last7DaysToolStripMenuItem1";
            this.last7DaysToolStripMenuItem1.Size = new System.Drawing.Size(141, 22);
            this.last7DaysToolStripMenuItem1.Text = "Last 7 Days";
            this.last7DaysToolStripMenuItem1.Click += new System.EventHandler(this.last7DaysToolStripMenuItem1_Click);
            // 
            // customToolStripMenuItem1
            // 
            this.customToolStripMenuItem1.Name = "customToolStripMenuItem1";
            this.customToolStripMenuItem1.Size = new System.Drawing.Size(141, 22);
            this.customToolStripMenuItem1.Text = "Custom...";
            this.customToolStripMenuItem1.Click += new System.EventHandler(this.customToolStripMenuItem1_Click);
            // 
            // loginsToolStripMenuItem
            // 
            this.loginsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.todayToolStripMenuItem2,
            this.last7DaysToolStripMenuItem2,
            this.customToolStripMenuItem2});
            this.loginsToolStripMenuItem.Name = "loginsToolStripMenuItem";
            this.loginsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.loginsToolStripMenuItem.Text = "Logins";
            // 
            // todayToolStripMenuItem2
            // 
            this.todayToolStripMenuItem2.Name = "todayToolStripMenuItem2";
            this.todayToolStripMenuItem2.Size = new System.Drawing.Size(141, 22);
            this.todayToolStripMenuItem2.Text = "Today";
            this.todayToolStripMenuItem2.Click += new System.EventHandler(this.todayToolStripMenuItem2_Click);
            // 
            // last7DaysToolStripMenuItem2
            // 
            this.last7DaysToolStripMenuItem2.Name = "last7DaysToolStripMenuItem2";
            this.last7DaysToolStripMenuItem2.Size = new System.Drawing.Size(141, 22);
            this.last7DaysToolStripMenuItem2.Text = "Last 7 Days";
            this.last7DaysToolStripMenuItem2.Click += new System.EventHandler(this.last7DaysToolStripMenuItem2_Click);
            // 
            // customToolStripMenuItem2
            // 
            this.customToolStripMenuItem2.Name = "customToolStripMenuItem2";
            this.customToolStripMenuItem2.Size = new System.Drawing.Size(141, 22);
            this.customToolStripMenuItem2.Text = "Custom...";
            this.customToolStripMenuItem2.Click += new System.EventHandler(this.customToolStripMenuItem2_Click);
            // 
            // objectAccessToolStripMenuItem
            // 
            this.objectAccessToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.failedObjectAccessToolStripMenuItem,
            this.objectAccessToolStripMenuItem1});
            this.objectAccessToolStripMenuItem.Name = "objectAccessToolStripMenuItem";
            this.objectAccessToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.objectAccessToolStripMenuItem.Text = "Object Access Activity";
            // 
            // failedObjectAccessToolStripMenuItem
            // 
            this.failedObjectAccessToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.todayToolStripMenuItem,
            this.last7DaysToolStripMenuItem,
            this.customToolStripMenuItem});
            this.failedObjectAccessToolStripMenuItem.Name = "failedObjectAccessToolStripMenuItem";
            this.failedObjectAccessToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.failedObjectAccessToolStripMenuItem.Text = "Failed Object Access";
            // 
            // todayToolStripMenuItem
            // 
            this.todayToolStripMenuItem.Name = "todayToolStripMenuItem";
            this.todayToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.todayToolStripMenuItem.Text = "Today";
            this.todayToolStripMenuItem.Click += new System.EventHandler(this.todayToolStripMenuItem_Click);
            // 
            // last7DaysToolStripMenuItem
            // 
            this.last7DaysToolStripMenuItem.Name = "last7DaysToolStripMenuItem";
            this.last7DaysToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.last7DaysToolStripMenuItem.Text = "Last 7 Days";
            this.last7DaysToolStripMenuItem.Click += new System.EventHandler(this.last7DaysToolStripMenuItem_Click);
            // 
            // customToolStripMenuItem
            // 
            this.customToolStripMenuItem.Name = "customToolStripMenuItem";
            this.customToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.customToolStripMenuItem.Text = "Custom...";
            this.customToolStripMenuItem.Click += new System.EventHandler(this.customToolStripMenuItem_Click);
            // 
            // objectAccessToolStripMenuItem1
            // 
            this.objectAccessToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.todayToolStripMenuItem3,
            this.last7DaysToolStripMenuItem3,
            this.customToolStripMenuItem3});
            this.objectAccessToolStripMenuItem1.Name = "objectAccessToolStripMenuItem1";
            this.objectAccessToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.objectAccessToolStripMenuItem1.Text = "Object Access";
            // 
            // todayToolStripMenuItem3
            // 
            this.todayToolStripMenuItem3.Name = "todayToolStripMenuItem3";
            this.todayToolStripMenuItem3.Size = new System.Drawing.Size(141, 22);
            this.todayToolStripMenuItem3.Text = "Today";
            this.todayToolStripMenuItem3.Click += new System.EventHandler(this.todayToolStripMenuItem3_Click);
            // 
            // last7DaysToolStripMenuItem3
            // 
            this.last7DaysToolStripMenuItem3.Name = "last7DaysToolStripMenuItem3";
            this.last7DaysToolStripMenuItem3.Size = new System.Drawing.Size(141, 22);
            this.last7DaysToolStripMenuItem3.Text = "Last 7 Days";
            this.last7DaysToolStripMenuItem3.Click += new System.EventHandler(this.last7DaysToolStripMenuItem3_Click);
            // 
            // customToolStripMenuItem3
            // 
            this.customToolStripMenuItem3.Name = "customToolStripMenuItem3";
            this.customToolStripMenuItem3.Size = new System.Drawing.Size(141, 22);
            this.customToolStripMenuItem3.Text = "Custom...";
            this.customToolStripMenuItem3.Click += new System.EventHandler(this.customToolStripMenuItem3_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(194, 6);
            // 
            // userActivityToolStripMenuItem1
            // 
            this.userActivityToolStripMenuItem1.Name = "userActivityToolStripMenuItem1";
            this.userActivityToolStripMenuItem1.Size = new System.Drawing.Size(197, 22);
            this.userActivityToolStripMenuItem1.Text = "Custom User Activity...";
            this.userActivityToolStripMenuItem1.Click += new System.EventHandler(this.userActivityToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(194, 6);
            // 
            // selfAuditReportToolStripMenuItem
            // 
            this.selfAuditReportToolStripMenuItem.Name = "selfAuditReportToolStripMenuItem";
            this.selfAuditReportToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.selfAuditReportToolStripMenuItem.Text = "Self-Audit Report...";
            this.selfAuditReportToolStripMenuItem.Click += new System.EventHandler(this.selfAuditReportToolStripMenuItem_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(194, 6);
            // 
            // serverAliasesToolStripMenuItem
            // 
            this.serverAliasesToolStripMenuItem.Name = "serverAliasesToolStripMenuItem";
            this.serverAliasesToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.serverAliasesToolStripMenuItem.Text = "Server Aliases...";
            this.serverAliasesToolStripMenuItem.Click += new System.EventHandler(this.serverAliasesToolStripMenuItem_Click);
            // 
            // logoToolStripMenuItem
            // 
            this.logoToolStripMenuItem.Name = "logoToolStripMenuItem";
            this.logoToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.logoToolStripMenuItem.Text = "Logo...";
            this.logoToolStripMenuItem.Click += new System.EventHandler(this.logoToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.indexToolStripMenuItem,
            this.toolStripSeparator2,
            this.registerAlravioMonitorExpressToolStripMenuItem,
            this.toolStripMenuItemRegister,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.indexToolStripMenuItem.Text = "&Index";
            this.indexToolStripMenuItem.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(229, 6);
            // 
            // registerAlravioMonitorExpressToolStripMenuItem
            // 
            this.registerAlravioMonitorExpressToolStripMenuItem.Name = "registerAlravioMonitorExpressToolStripMenuItem";
            this.registerAlravioMonitorExpressToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.registerAlravioMonitorExpressToolStripMenuItem.Text = "&Register Alravio Audit Express...";
            this.registerAlravioMonitorExpressToolStripMenuItem.Click += new System.EventHandler(this.registerAlravioMonitorExpressToolStripMenuItem_Click);
            // 
            // toolStripMenuItemRegister
            // 
            this.toolStripMenuItemRegister.Name = "toolStripMenuItemRegister";
            this.toolStripMenuItemRegister.Size = new System.Drawing.Size(229, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.aboutToolStripMenuItem.Text = "&About Alravio Audit Express";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripRegistered,
            this.connectedtoolStripStatusLabel,
            this.toolStripAlravioName,
            this.toolStripIP});
            this.statusStrip1.Location = new System.Drawing.Point(0, 375);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(885, 22);
            this.statusStrip1.TabIndex = 33;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripRegistered
            // 
            this.toolStripRegistered.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripRegistered.Name = "toolStripRegistered";
            this.toolStripRegistered.Size = new System.Drawing.Size(63, 17);
            this.toolStripRegistered.Text = "Registered";
            this.toolStripRegistered.Visible = false;
            // 
            // connectedtoolStripStatusLabel
            // 
            this.connectedtoolStripStatusLabel.Name = "connectedtoolStripStatusLabel";
            this.connectedtoolStripStatusLabel.Size = new System.Drawing.Size(49, 17);
            this.connectedtoolStripStatusLabel.Text = "0 events";
            // 
            // toolStripAlravioName
            // 
            this.toolStripAlravioName.Name = "toolStripAlravioName";
            this.toolStripAlravioName.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripIP
            // 
            this.toolStripIP.Name = "toolStripIP";
            this.toolStripIP.Size = new System.Drawing.Size(0, 17);
            // 
            // timerLog
            // 
            this.timerLog.Enabled = true;
            this.timerLog.Interval = 1000;
            this.timerLog.Tick += new System.EventHandler(this.timerLog_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.toolStripSeparator1,
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem1,
            this.toolStripMenuItem13,
            this.editToolStripMenuItem2,
            this.toolStripMenuItem3,
            this.deleteToolStripMenuItem1,
            this.toolStripMenuItem4,
            this.activateToolStripMenuItem1,
            this.activateAndStartToolStripMenuItem1,
            this.deactivateToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(174, 226);
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.startToolStripMenuItem.Text = "Start";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startListenerToolStripMenuItem3_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopListenerToolStripMenuItem3_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
            this.copyToolStripMenuItem1.Text = "&Copy";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
            this.pasteToolStripMenuItem1.Text = "&Paste";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(170, 6);
            // 
            // editToolStripMenuItem2
            // 
            this.editToolStripMenuItem2.Name = "editToolStripMenuItem2";
            this.editToolStripMenuItem2.Size = new System.Drawing.Size(173, 22);
            this.editToolStripMenuItem2.Text = "Edit...";
            this.editToolStripMenuItem2.Click += new System.EventHandler(this.editToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(170, 6);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
            this.deleteToolStripMenuItem1.Text = "Delete...";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click_1);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(170, 6);
            // 
            // activateToolStripMenuItem1
            // 
            this.activateToolStripMenuItem1.Name = "activateToolStripMenuItem1";
            this.activateToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
            this.activateToolStripMenuItem1.Text = "Activate";
            this.activateToolStripMenuItem1.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
            // 
            // activateAndStartToolStripMenuItem1
            // 
            this.activateAndStartToolStripMenuItem1.Name = "activateAndStartToolStripMenuItem1";
            this.activateAndStartToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
            this.activateAndStartToolStripMenuItem1.Text = "Activate and Start";
            this.activateAndStartToolStripMenuItem1.Click += new System.EventHandler(this.activateAndStartToolStripMenuItem_Click);
            // 
            // deactivateToolStripMenuItem1
            // 
            this.deactivateToolStripMenuItem1.Name = "deactivateToolStripMenuItem1";
            this.deactivateToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
            this.deactivateToolStripMenuItem1.Text = "Deactivate";
            this.deactivateToolStripMenuItem1.Click += new System.EventHandler(this.deactivateToolStripMenuItem_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(885, 397);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "1001";
            this.Text = "Alravio Audit";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Main_HelpRequested);
            this.Load += new System.EventHandler(this.Main_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
		
	}
}
