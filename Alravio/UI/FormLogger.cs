/*
 * Dialog that edits the SQL Server connection, database and table used for logging, and can also
 * create them. The constructor parses the saved connection string from DefaultReportServer into
 * the controls. It keeps the saved password only in _storedPwd and shows a fixed mask in the
 * password box instead. BuildLoggerConnectionString turns the controls back into a connection
 * string, and both TestConnection and buttonOK_Click use it. IsValid must be read before
 * _lastError, because reading it rebuilds that message. OK saves the settings to
 * DefaultReportServer first, then runs any database creation and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using Alravio.Debug;
using Alravio.Listener;
using Alravio.Listener.Logger;
using Alravio.Configuration;
using Alravio.Util;

namespace Alravio.UI
{
	/// <summary>
	/// Configures the SQL Server database used for logging.
	/// </summary>
	public class FormLogger : System.Windows.Forms.Form
	{
        /// <summary>
        /// Prompt shown by buttonBuild_Click before it creates the database with the override flag
        /// set.
        /// </summary>
        private const string MSG_BUILD_CONFIRM = "You are about to create a logging database using the information provided above. Please click Yes to confirm.";
        
        // Designer crap
        private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox textBoxLoggingPWD;
		private System.Windows.Forms.TextBox textBoxLoggingUID;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.CheckBox checkBoxLoggingSSPI;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button buttonTestConnection;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxLoggerTable;
		private System.Windows.Forms.TextBox textBoxLoggerDBName;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox checkBoxCreateDB;
		private System.Windows.Forms.CheckBox checkBoxOverride;
		private System.Windows.Forms.Button buttonRefresh;
		private System.Windows.Forms.ComboBox comboBoxServer;
		private System.ComponentModel.IContainer components = null;
		// No-Designer crap
        private string _storedPwd = "";
        /// <summary>
        /// Placeholder shown in the password box when a saved password exists;
        /// BuildLoggerConnectionString compares the box text with it to decide whether to use
        /// _storedPwd, so typing exactly this text also selects the stored password.
        /// </summary>
        private string PWD_MASK = "************";
        /// <summary>
        /// Newline-separated messages written by IsValid; the OK and build handlers read them right
        /// after the check.
        /// </summary>
        private string _lastError = "";
		public FormLogger()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            string connStr = Alravio.Configuration.DefaultReportServer.ConnectionString;
            string server = "";
            string uid = "";
            bool sspi = false;

            server = ExtractNameValue(connStr, "Data Source");
            // Any occurrence of SSPI in the saved string counts as integrated security, and in
            // that case UID and PWD are not read at all.
            if (!connStr.Contains("SSPI"))
            {
                sspi = false;
                uid = ExtractNameValue(connStr, "UID");
                _storedPwd = ExtractNameValue(connStr, "PWD");
                // Converted with GetHexForStorage here and reversed with GetStringFromStorage when
                // the connection string is rebuilt.
                _storedPwd = EventUtil.GetHexForStorage(_storedPwd, true);
            }
            else
                sspi = true;

            comboBoxServer.Text = server;
            textBoxLoggerDBName.Text = DefaultReportServer.Database;
            textBoxLoggerTable.Text = DefaultReportServer.Table;
            if (!sspi)
            {
                textBoxLoggingUID.Text = uid;
                // The mask appears only when a user id was found, so an empty UID leaves the
                // password box empty and the user must type a password.
                if (uid != "")
                    textBoxLoggingPWD.Text = PWD_MASK;
            }
            else
                checkBoxLoggingSSPI.Checked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogger));
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxLoggingPWD = new System.Windows.Forms.TextBox();
            this.textBoxLoggingUID = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.checkBoxLoggingSSPI = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.buttonTestConnection = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxLoggerTable = new System.Windows.Forms.TextBox();
            this.textBoxLoggerDBName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxCreateDB = new System.Windows.Forms.CheckBox();
            this.checkBoxOverride = new System.Windows.Forms.CheckBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.comboBoxServer = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(122, 134);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(342, 12);
            this.label15.TabIndex = 42;
            this.label15.Text = "Although passwords are securely stored, SSPI should be used whenever possible.";
            // 
            // textBoxLoggingPWD
            // 
            this.textBoxLoggingPWD.Location = new System.Drawing.Point(124, 111);
            this.textBoxLoggingPWD.Name = "textBoxLoggingPWD";
            this.textBoxLoggingPWD.PasswordChar = '*';
            this.textBoxLoggingPWD.Size = new System.Drawing.Size(245, 20);
            this.textBoxLoggingPWD.TabIndex = 4;
            // 
            // textBoxLoggingUID
            // 
            this.textBoxLoggingUID.Location = new System.Drawing.Point(124, 88);
            this.textBoxLoggingUID.Name = "textBoxLoggingUID";
            this.textBoxLoggingUID.Size = new System.Drawing.Size(245, 20);
            this.textBoxLoggingUID.TabIndex = 3;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(38, 91);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(44, 13);
            this.label16.TabIndex = 37;
            this.label16.Text = "User Id:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(38, 114);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(56, 13);
            this.label17.TabIndex = 38;
            this.label17.Text = "Password:";
            // 
            // checkBoxLoggingSSPI
            // 
            this.checkBoxLoggingSSPI.AutoSize = true;
            this.checkBoxLoggingSSPI.Location = new System.Drawing.Point(20, 65);
            this.checkBoxLoggingSSPI.Name = "checkBoxLoggingSSPI";
            this.checkBoxLoggingSSPI.Size = new System.Drawing.Size(296, 17);
            this.checkBoxLoggingSSPI.TabIndex = 2;
            this.checkBoxLoggingSSPI.Text = "Use Integrated Security to establish database connection";
            this.checkBoxLoggingSSPI.UseVisualStyleBackColor = true;
            this.checkBoxLoggingSSPI.CheckedChanged += new System.EventHandler(this.checkBoxLoggingSSPI_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(123, 47);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(364, 12);
            this.label12.TabIndex = 36;
            this.label12.Text = "Enter the SQL Server name and Port that will store the log. Ex: 192.0.0.1, 9900 o" +
                "r SQL01";
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.Location = new System.Drawing.Point(259, 357);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(75, 23);
            this.buttonTestConnection.TabIndex = 9;
            this.buttonTestConnection.Text = "Test...";
            this.buttonTestConnection.UseVisualStyleBackColor = true;
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(122, 222);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(253, 12);
            this.label9.TabIndex = 34;
            this.label9.Text = "This is the table that stores the events captured by Alravio";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(122, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(213, 12);
            this.label4.TabIndex = 33;
            this.label4.Text = "This is the database name where events are stored";
            // 
            // textBoxLoggerTable
            // 
            this.textBoxLoggerTable.Location = new System.Drawing.Point(124, 199);
            this.textBoxLoggerTable.Name = "textBoxLoggerTable";
            this.textBoxLoggerTable.Size = new System.Drawing.Size(245, 20);
            this.textBoxLoggerTable.TabIndex = 6;
            // 
            // textBoxLoggerDBName
            // 
            this.textBoxLoggerDBName.Location = new System.Drawing.Point(124, 158);
            this.textBoxLoggerDBName.Name = "textBoxLoggerDBName";
            this.textBoxLoggerDBName.Size = new System.Drawing.Size(245, 20);
            this.textBoxLoggerDBName.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "Log Server Name:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 161);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 28;
            this.label7.Text = "DBName:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 202);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 13);
            this.label6.TabIndex = 29;
            this.label6.Text = "Table:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(340, 358);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 22);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(421, 358);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 22);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxCreateDB
            // 
            this.checkBoxCreateDB.AutoSize = true;
            this.checkBoxCreateDB.Location = new System.Drawing.Point(20, 268);
            this.checkBoxCreateDB.Name = "checkBoxCreateDB";
            this.checkBoxCreateDB.Size = new System.Drawing.Size(211, 17);
            this.checkBoxCreateDB.TabIndex = 7;
            this.checkBoxCreateDB.Text = "Create the logging database and tables";
            this.checkBoxCreateDB.UseVisualStyleBackColor = true;
            this.checkBoxCreateDB.CheckedChanged += new System.EventHandler(this.checkBoxCreateDB_CheckedChanged);
            // 
            // checkBoxOverride
            // 
            this.checkBoxOverride.AutoSize = true;
            this.checkBoxOverride.Enabled = false;
            this.checkBoxOverride.Location = new System.Drawing.Point(20, 291);
            this.checkBoxOverride.Name = "checkBoxOverride";
            this.checkBoxOverride.Size = new System.Drawing.Size(230, 17);
            this.checkBoxOverride.TabIndex = 8;
            this.checkBoxOverride.Text = "Override the existing table if it already exists";
            this.checkBoxOverride.UseVisualStyleBackColor = true;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(375, 24);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // comboBoxServer
            // 
            this.comboBoxServer.FormattingEnabled = true;
            this.comboBoxServer.Location = new System.Drawing.Point(124, 23);
            this.comboBoxServer.Name = "comboBoxServer";
            this.comboBoxServer.Size = new System.Drawing.Size(245, 21);
            this.comboBoxServer.TabIndex = 0;
            // 
            // FormLogger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(508, 392);
            this.Controls.Add(this.comboBoxServer);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.checkBoxOverride);
            this.Controls.Add(this.checkBoxCreateDB);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.textBoxLoggingPWD);
            this.Controls.Add(this.textBoxLoggingUID);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.checkBoxLoggingSSPI);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.buttonTestConnection);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxLoggerTable);
            this.Controls.Add(this.textBoxLoggerDBName);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLogger";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "1002";
            this.Text = "Logging";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormLogger_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Returns the text between the first '=' after the first occurrence of key and the next
        /// ';', or up to the end when no ';' follows. Example: for "Data Source=SQL01; UID=bob;
        /// PWD=x" the key UID gives "bob". The key PWD has no ';' after it, so it gives "x". The
        /// value is not trimmed, and a key that is not found gives an empty string.
        /// </summary>
        private string ExtractNameValue(string connStr, string key)
        {
            string value = "";
            int endPos = 0;
            int pos = connStr.IndexOf(key);
            if (pos < 0)
                return "";

            pos = connStr.IndexOf("=", pos);
            endPos = connStr.IndexOf(";", pos);
            if (endPos < 0)
                value = connStr.Substring(pos + 1);
            else
                value = connStr.Substring(pos + 1, endPos - pos - 1);

            return value;

        }

        /// <summary>
        /// Builds the string with a fixed 30 second timeout, and with SSPI checked the credential
        /// boxes are ignored. Example: server SQL01, UID bob and typed password x give "Data
        /// Source=SQL01; Connection Timeout=30; UID=bob; PWD=x;".
        /// </summary>
        private string BuildLoggerConnectionString()
        {
            string connStr = @"Data Source=" + comboBoxServer.Text + ";";

            // Security SSPI Call
            connStr += @" Connection Timeout=30;";
            if (checkBoxLoggingSSPI.Checked == true)
                connStr += @" Integrated Security=SSPI;";
            else
            {
                connStr += @" UID=" + textBoxLoggingUID.Text + ";";
                connStr += @" PWD=";
                // While the box still shows the mask the password was not retyped, so the stored
                // one is converted back and used.
                if (textBoxLoggingPWD.Text == PWD_MASK)
                    connStr += EventUtil.GetStringFromStorage(_storedPwd, true) + ";";
                else
                    connStr += textBoxLoggingPWD.Text + ";";
            }

            return connStr;
        }

        /// <summary>
        /// Runs only the connect and query steps; TestConnection reports failures itself, so only
        /// success needs a message here.
        /// </summary>
        private void buttonTestConnection_Click(object sender, EventArgs e)
        {
            bool retVal = TestConnection(false, false);
            if (retVal == true)
                MessageBox.Show(this, "Connection was successful", "Success",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Rebuilds _lastError on every read and returns true only when no message was added. UID
        /// is required only when integrated security is off, and the password is not checked, so an
        /// empty password passes.
        /// </summary>
        private bool IsValid
        {
            get
            {
                _lastError = "";
                if (comboBoxServer.Text.Trim().Length == 0)
                    _lastError += "Logging server name cannot be empty" + Environment.NewLine;
                if(textBoxLoggingUID.Text.Trim().Length == 0 && checkBoxLoggingSSPI.Checked == false)
                    _lastError += "Logging UID cannot be empty" + Environment.NewLine;
                if (textBoxLoggerDBName.Text.Trim().Length == 0)
                    _lastError += "Logging database name cannot be empty" + Environment.NewLine;
                if (textBoxLoggerTable.Text.Trim().Length == 0)
                    _lastError += "Logging table name cannot be empty" + Environment.NewLine;
              
                return (_lastError == "");
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string loggerConnStr = "";

                // Validate
                if (!IsValid)
                {
                    MessageBox.Show("Some information is either missing or invalid. Please correct the following before proceeding:"
                        + Environment.NewLine + Environment.NewLine + _lastError, 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Provide warnings if required
                if (checkBoxCreateDB.Checked && checkBoxOverride.Checked)
                {
                    if (MessageBox.Show(this, "Your are about to override an existing table. All existing data will be lost. Would you like to proceed?",
                            "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }

                // Build connection string and save
                loggerConnStr = BuildLoggerConnectionString();
                // Settings are saved before any creation runs, so they stay saved even if creation
                // then fails; without Create only a LOGGING_DB_OPEN self-audit event is stored.
                DefaultReportServer.ConnectionString = loggerConnStr;
                DefaultReportServer.Database = textBoxLoggerDBName.Text;
                DefaultReportServer.Table = textBoxLoggerTable.Text;

                // Is it new Database?
                if (checkBoxCreateDB.Checked == true)
                {
                    // Create DB and Table
                    TestConnection(true, checkBoxOverride.Checked);
                }
                else
                    SelfAuditEvents.StoreEvent(SelfAuditEvents.SelfAudit.LOGGING_DB_OPEN, "Logger1");

                // Reached whatever TestConnection returned, because its result is not read here;
                // any error it hit has already been shown.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception, including one from saving settings or storing the audit event,
                // keeps the dialog open and shows only the message.
                MessageBox.Show(ex.Message, "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks for confirmation before validating, then creates the database and table with
        /// overrideTable set to true, so an existing table is replaced without the separate warning
        /// the OK path gives.
        /// </summary>
        private void buttonBuild_Click(object sender, EventArgs e)
        {
            // Confirm build
            if (MessageBox.Show(this, MSG_BUILD_CONFIRM, "Confirm",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (!IsValid)
                {
                    MessageBox.Show(this, "Cannot continue until the following errors are resolved: " +_lastError, 
                        "Error");
                    return;
                }

              
                TestConnection(true, true);
            }
        }

        /// <summary>
        /// Opens a connection from the current controls and runs a trivial query. When
        /// createDatabase is set it also runs the logger and self-audit creation scripts on the
        /// same connection and records a self-audit event. It returns true on success; on failure
        /// it shows a message chosen by stage and returns false, so callers need not report errors
        /// themselves.
        /// </summary>
        private bool TestConnection(bool createDatabase, bool overrideTable)
        {
            bool success = false;
            // Records the last step started so the catch can say what failed; 0 covers failures
            // while building or assigning the connection string.
            int stage = 0;
            SqlConnection conn = new SqlConnection();
            SqlCommand cmd = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string connStr = BuildLoggerConnectionString();
                conn.ConnectionString = connStr;
                cmd = new SqlCommand();
                cmd.Connection = conn;

                stage = 1;
                conn.Open();

                stage = 2;
                // Run only to prove that commands execute on the connection; the result is
                // discarded.
                cmd.CommandText = "SELECT @@version";
                cmd.ExecuteNonQuery();

                stage = 3;
                if (createDatabase)
                {
                    cmd.CommandText = LoggerSQLServer.CreateTSQL(
                        textBoxLoggerDBName.Text, textBoxLoggerTable.Text,
                        overrideTable);
                    cmd.ExecuteNonQuery();

                    // The self-audit table is created after the logger script, in the database
                    // named on the form.
                    cmd.CommandText = SelfAuditEvents.CreateSelfAuditTSQL(textBoxLoggerDBName.Text);
                    cmd.ExecuteNonQuery();
                    // The stored event depends only on overrideTable.
                    if (overrideTable)
                        SelfAuditEvents.StoreEvent(SelfAuditEvents.SelfAudit.LOGGING_DB_OVERRIDE, "Logger1");
                    else
                        SelfAuditEvents.StoreEvent(SelfAuditEvents.SelfAudit.LOGGING_DB_CREATION, "Logger1");
                }

                success = true;
            }
            catch (Exception ex)
            {
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();
                }

                switch (stage)
                {
                    case 1:
                        MessageBox.Show(this, "Error connecting to the database server: " + ex.Message,
                           "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 2:
                        MessageBox.Show(this, "Database connection was established. However Alravio was unable to issue a command to the database server: "
                            + ex.Message,
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 3:
                        MessageBox.Show(this, "Database connection was established. However Alravio was unable to create the logging database and table: "
                            + ex.Message,
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 4:
                        MessageBox.Show(this, "Database connection was established. However Alravio could not find the Logging database and/or table: "
                            + ex.Message,
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        MessageBox.Show(this, ex.Message, "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }

                success = false;
            }

            finally
            {
                // Also runs after the catch has closed the connection; SqlConnection.Close on an
                // already closed connection does nothing.
                conn.Close();
                Cursor.Current = Cursors.Default;
            }

            return success;
        }

        /// <summary>
        /// The override box is enabled only while Create is checked. Its checked state survives
        /// being disabled, but buttonOK_Click reads it only when Create is checked.
        /// </summary>
        private void checkBoxCreateDB_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxOverride.Enabled = checkBoxCreateDB.Checked;
        }

        /// <summary>
        /// Opens the compiled help file next to the executable at the topic id held in the form's
        /// Tag; failures are only traced.
        /// </summary>
        private void FormLogger_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Show help file
                Help.ShowHelp(this, Application.StartupPath + "\\AlravioIDSExpress.chm", HelpNavigator.TopicId, this.Tag);

            }
            catch (Exception ex)
            {
                Log.Trace(ex.Message);
            }
        }

        /// <summary>
        /// Replaces the server list with discovered instances. An instance on port 1433 is listed
        /// by name alone and any other as "name, port", so SQL01 on 9900 becomes "SQL01, 9900".
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                List<ServersFound> results = Discovery.SQLServers;
                string entry = comboBoxServer.Text;

                comboBoxServer.Items.Clear();
                
                foreach (ServersFound server in results)
                {
                    string entryCombo = server.server;

                    if (server.port != "1433")
                        entryCombo += ", " + server.port;

                    comboBoxServer.Items.Add(entryCombo);
                }

                // we had something in here that was manually typed
                if (entry != "" && comboBoxServer.Items.IndexOf(entry) == -1)
                {
                    // A typed server that is not among the results is kept at the top. Selecting
                    // index 0 then shows that entry, or else the first discovered server.
                    comboBoxServer.Items.Insert(0, entry);
                }

                // Fill combo boxes
                if (comboBoxServer.Items.Count > 0)
                    comboBoxServer.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                // Discovery errors are only traced, and the list keeps whatever state it reached.
                Log.Trace(ex.Message);
            }

            // Placed after the try/catch so the cursor is reset on both paths.
            Cursor.Current = Cursors.Default;

        }

        private void checkBoxLoggingSSPI_CheckedChanged(object sender, EventArgs e)
        {
            // Integrated security disables both credential boxes; their text stays, and
            // BuildLoggerConnectionString and IsValid ignore it.
            textBoxLoggingUID.Enabled = textBoxLoggingPWD.Enabled = !checkBoxLoggingSSPI.Checked;
        }
	}
	// End of class
}
// End of namespace
