/*
 * The dialog edits a display filter: an optional date and time window, six text filters and one
 * event class, each switched on by its own check box. The caller seeds the controls with LoadData,
 * shows the form modally and, after OK, reads the properties. The Filter properties give "" or -1
 * for any filter that is switched off. Each CheckedChanged handler keeps its input enabled only
 * while its box is checked. FillEvents offers a fixed subset of EventClass names and records their
 * int values in _values, which FilterEventClass reads by combo position.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;


namespace EVVAREX.Express.UI
{
	/// <summary>
	/// Modal display filter. The caller fills it with LoadData, and after OK reads the Filter*,
	/// FromDate, ToDate and IsToday properties.
	/// </summary>
	public class FormSettings : System.Windows.Forms.Form
	{
	
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Each bound is held in two pickers: one in Short date format and one in Time format with
		/// up/down arrows. FromDate and ToDate join the two back together.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dateTimePickerFromDte;
		private System.Windows.Forms.DateTimePicker dateTimePickerToDte;
		private System.Windows.Forms.DateTimePicker dateTimePickerFromTime;
		private System.Windows.Forms.DateTimePicker dateTimePickerToTime;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Panel panelSpecific;
		private System.Windows.Forms.CheckBox checkBoxTimeFrame;
		private System.Windows.Forms.CheckBox checkBoxUser;
		private System.Windows.Forms.TextBox textBoxUser;
		private System.Windows.Forms.TextBox textBoxApp;
		private System.Windows.Forms.CheckBox checkBoxApp;
		private System.Windows.Forms.TextBox textBoxHost;
		private System.Windows.Forms.CheckBox checkBoxHost;
		private System.Windows.Forms.TextBox textBoxObject;
		private System.Windows.Forms.CheckBox checkBoxObject;
		private System.Windows.Forms.TextBox textBoxText;
		private System.Windows.Forms.CheckBox checkBoxText;
		private System.Windows.Forms.TextBox textBoxSQLServer;
		private System.Windows.Forms.CheckBox checkBoxSQLServer;
		private System.Windows.Forms.CheckBox checkBoxEvent;
		private System.Windows.Forms.ComboBox comboBoxEvents;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds the EventClass integer of each combo item at the same index. Only FillEvents adds
		/// to it.
		/// </summary>
		ArrayList _values = new ArrayList();

		/// <summary>
		/// Only builds the controls. Every filter stays at its designer default, with the inputs
		/// disabled, until LoadData runs.
		/// </summary>
		public FormSettings()
		{
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.dateTimePickerFromDte = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerToDte = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerFromTime = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerToTime = new System.Windows.Forms.DateTimePicker();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelSpecific = new System.Windows.Forms.Panel();
			this.checkBoxTimeFrame = new System.Windows.Forms.CheckBox();
			this.checkBoxUser = new System.Windows.Forms.CheckBox();
			this.textBoxUser = new System.Windows.Forms.TextBox();
			this.textBoxApp = new System.Windows.Forms.TextBox();
			this.checkBoxApp = new System.Windows.Forms.CheckBox();
			this.textBoxHost = new System.Windows.Forms.TextBox();
			this.checkBoxHost = new System.Windows.Forms.CheckBox();
			this.textBoxObject = new System.Windows.Forms.TextBox();
			this.checkBoxObject = new System.Windows.Forms.CheckBox();
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.checkBoxText = new System.Windows.Forms.CheckBox();
			this.textBoxSQLServer = new System.Windows.Forms.TextBox();
			this.checkBoxSQLServer = new System.Windows.Forms.CheckBox();
			this.checkBoxEvent = new System.Windows.Forms.CheckBox();
			this.comboBoxEvents = new System.Windows.Forms.ComboBox();
			this.panelSpecific.SuspendLayout();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 21);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(221, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Specify a display filter. Wildcards are allowed.";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 7);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(30, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "From";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(10, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(28, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Until";
			// 
			// dateTimePickerFromDte
			// 
			this.dateTimePickerFromDte.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerFromDte.Location = new System.Drawing.Point(46, 3);
			this.dateTimePickerFromDte.Name = "dateTimePickerFromDte";
			this.dateTimePickerFromDte.Size = new System.Drawing.Size(121, 20);
			this.dateTimePickerFromDte.TabIndex = 0;
			// 
			// dateTimePickerToDte
			// 
			this.dateTimePickerToDte.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerToDte.Location = new System.Drawing.Point(46, 28);
			this.dateTimePickerToDte.Name = "dateTimePickerToDte";
			this.dateTimePickerToDte.Size = new System.Drawing.Size(121, 20);
			this.dateTimePickerToDte.TabIndex = 2;
			// 
			// dateTimePickerFromTime
			// 
			this.dateTimePickerFromTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePickerFromTime.Location = new System.Drawing.Point(193, 3);
			this.dateTimePickerFromTime.Name = "dateTimePickerFromTime";
			this.dateTimePickerFromTime.ShowUpDown = true;
			this.dateTimePickerFromTime.Size = new System.Drawing.Size(97, 20);
			this.dateTimePickerFromTime.TabIndex = 1;
			// 
			// dateTimePickerToTime
			// 
			this.dateTimePickerToTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePickerToTime.Location = new System.Drawing.Point(193, 28);
			this.dateTimePickerToTime.Name = "dateTimePickerToTime";
			this.dateTimePickerToTime.ShowUpDown = true;
			this.dateTimePickerToTime.Size = new System.Drawing.Size(97, 20);
			this.dateTimePickerToTime.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(255, 349);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 17;
			this.buttonOK.Text = "Apply";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(174, 349);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 16;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// panelSpecific
			// 
			this.panelSpecific.Controls.Add(this.dateTimePickerFromDte);
			this.panelSpecific.Controls.Add(this.label5);
			this.panelSpecific.Controls.Add(this.label6);
			this.panelSpecific.Controls.Add(this.dateTimePickerToDte);
			this.panelSpecific.Controls.Add(this.dateTimePickerFromTime);
			this.panelSpecific.Controls.Add(this.dateTimePickerToTime);
			this.panelSpecific.Location = new System.Drawing.Point(40, 80);
			this.panelSpecific.Name = "panelSpecific";
			this.panelSpecific.Size = new System.Drawing.Size(293, 55);
			this.panelSpecific.TabIndex = 11;
			// 
			// checkBoxTimeFrame
			// 
			this.checkBoxTimeFrame.AutoSize = true;
			this.checkBoxTimeFrame.Location = new System.Drawing.Point(15, 57);
			this.checkBoxTimeFrame.Name = "checkBoxTimeFrame";
			this.checkBoxTimeFrame.Size = new System.Drawing.Size(119, 17);
			this.checkBoxTimeFrame.TabIndex = 1;
			this.checkBoxTimeFrame.Text = "Specific Timeframe:";
			this.checkBoxTimeFrame.UseVisualStyleBackColor = true;
			this.checkBoxTimeFrame.CheckedChanged += new System.EventHandler(this.checkBoxTimeFrame_CheckedChanged);
			// 
			// checkBoxUser
			// 
			this.checkBoxUser.AutoSize = true;
			this.checkBoxUser.Location = new System.Drawing.Point(15, 150);
			this.checkBoxUser.Name = "checkBoxUser";
			this.checkBoxUser.Size = new System.Drawing.Size(86, 17);
			this.checkBoxUser.TabIndex = 2;
			this.checkBoxUser.Text = "Login Name:";
			this.checkBoxUser.UseVisualStyleBackColor = true;
			this.checkBoxUser.CheckedChanged += new System.EventHandler(this.checkBoxUser_CheckedChanged);
			// 
			// textBoxUser
			// 
			this.textBoxUser.Enabled = false;
			this.textBoxUser.Location = new System.Drawing.Point(113, 148);
			this.textBoxUser.Name = "textBoxUser";
			this.textBoxUser.Size = new System.Drawing.Size(217, 20);
			this.textBoxUser.TabIndex = 3;
			// 
			// textBoxApp
			// 
			this.textBoxApp.Enabled = false;
			this.textBoxApp.Location = new System.Drawing.Point(113, 174);
			this.textBoxApp.Name = "textBoxApp";
			this.textBoxApp.Size = new System.Drawing.Size(217, 20);
			this.textBoxApp.TabIndex = 5;
			// 
			// checkBoxApp
			// 
			this.checkBoxApp.AutoSize = true;
			this.checkBoxApp.Location = new System.Drawing.Point(15, 176);
			this.checkBoxApp.Name = "checkBoxApp";
			this.checkBoxApp.Size = new System.Drawing.Size(81, 17);
			this.checkBoxApp.TabIndex = 4;
			this.checkBoxApp.Text = "Application:";
			this.checkBoxApp.UseVisualStyleBackColor = true;
			this.checkBoxApp.CheckedChanged += new System.EventHandler(this.checkBoxApp_CheckedChanged);
			// 
			// textBoxHost
			// 
			this.textBoxHost.Enabled = false;
			this.textBoxHost.Location = new System.Drawing.Point(113, 200);
			this.textBoxHost.Name = "textBoxHost";
			this.textBoxHost.Size = new System.Drawing.Size(217, 20);
			this.textBoxHost.TabIndex = 7;
			// 
			// checkBoxHost
			// 
			this.checkBoxHost.AutoSize = true;
			this.checkBoxHost.Location = new System.Drawing.Point(15, 202);
			this.checkBoxHost.Name = "checkBoxHost";
			this.checkBoxHost.Size = new System.Drawing.Size(82, 17);
			this.checkBoxHost.TabIndex = 6;
			this.checkBoxHost.Text = "Host Name:";
			this.checkBoxHost.UseVisualStyleBackColor = true;
			this.checkBoxHost.CheckedChanged += new System.EventHandler(this.checkBoxHost_CheckedChanged);
			// 
			// textBoxObject
			// 
			this.textBoxObject.Enabled = false;
			this.textBoxObject.Location = new System.Drawing.Point(113, 226);
			this.textBoxObject.Name = "textBoxObject";
			this.textBoxObject.Size = new System.Drawing.Size(217, 20);
			this.textBoxObject.TabIndex = 9;
			// 
			// checkBoxObject
			// 
			this.checkBoxObject.AutoSize = true;
			this.checkBoxObject.Location = new System.Drawing.Point(15, 228);
			this.checkBoxObject.Name = "checkBoxObject";
			this.checkBoxObject.Size = new System.Drawing.Size(91, 17);
			this.checkBoxObject.TabIndex = 8;
			this.checkBoxObject.Text = "Object Name:";
			this.checkBoxObject.UseVisualStyleBackColor = true;
			this.checkBoxObject.CheckedChanged += new System.EventHandler(this.checkBoxObject_CheckedChanged);
			// 
			// textBoxText
			// 
			this.textBoxText.Enabled = false;
			this.textBoxText.Location = new System.Drawing.Point(113, 252);
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.Size = new System.Drawing.Size(217, 20);
			this.textBoxText.TabIndex = 11;
			// 
			// checkBoxText
			// 
			this.checkBoxText.AutoSize = true;
			this.checkBoxText.Location = new System.Drawing.Point(15, 254);
			this.checkBoxText.Name = "checkBoxText";
			this.checkBoxText.Size = new System.Drawing.Size(83, 17);
			this.checkBoxText.TabIndex = 10;
			this.checkBoxText.Text = "Text/Descr:";
			this.checkBoxText.UseVisualStyleBackColor = true;
			this.checkBoxText.CheckedChanged += new System.EventHandler(this.checkBoxText_CheckedChanged);
			// 
			// textBoxSQLServer
			// 
			this.textBoxSQLServer.Enabled = false;
			this.textBoxSQLServer.Location = new System.Drawing.Point(113, 278);
			this.textBoxSQLServer.Name = "textBoxSQLServer";
			this.textBoxSQLServer.Size = new System.Drawing.Size(217, 20);
			this.textBoxSQLServer.TabIndex = 13;
			// 
			// checkBoxSQLServer
			// 
			this.checkBoxSQLServer.AutoSize = true;
			this.checkBoxSQLServer.Location = new System.Drawing.Point(15, 280);
			this.checkBoxSQLServer.Name = "checkBoxSQLServer";
			this.checkBoxSQLServer.Size = new System.Drawing.Size(84, 17);
			this.checkBoxSQLServer.TabIndex = 12;
			this.checkBoxSQLServer.Text = "SQL Server:";
			this.checkBoxSQLServer.UseVisualStyleBackColor = true;
			this.checkBoxSQLServer.CheckedChanged += new System.EventHandler(this.checkBoxSQLServer_CheckedChanged);
			// 
			// checkBoxEvent
			// 
			this.checkBoxEvent.AutoSize = true;
			this.checkBoxEvent.Location = new System.Drawing.Point(15, 303);
			this.checkBoxEvent.Name = "checkBoxEvent";
			this.checkBoxEvent.Size = new System.Drawing.Size(57, 17);
			this.checkBoxEvent.TabIndex = 14;
			this.checkBoxEvent.Text = "Event:";
			this.checkBoxEvent.UseVisualStyleBackColor = true;
			this.checkBoxEvent.CheckedChanged += new System.EventHandler(this.checkBoxEvent_CheckedChanged);
			// 
			// comboBoxEvents
			// 
			this.comboBoxEvents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEvents.Enabled = false;
			this.comboBoxEvents.FormattingEnabled = true;
			this.comboBoxEvents.Location = new System.Drawing.Point(113, 301);
			this.comboBoxEvents.Name = "comboBoxEvents";
			this.comboBoxEvents.Size = new System.Drawing.Size(217, 21);
			this.comboBoxEvents.Sorted = true;
			this.comboBoxEvents.TabIndex = 15;
			// 
			// FormSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(355, 384);
			this.ControlBox = false;
			this.Controls.Add(this.comboBoxEvents);
			this.Controls.Add(this.checkBoxEvent);
			this.Controls.Add(this.textBoxSQLServer);
			this.Controls.Add(this.checkBoxSQLServer);
			this.Controls.Add(this.textBoxText);
			this.Controls.Add(this.checkBoxText);
			this.Controls.Add(this.textBoxObject);
			this.Controls.Add(this.checkBoxObject);
			this.Controls.Add(this.textBoxHost);
			this.Controls.Add(this.checkBoxHost);
			this.Controls.Add(this.textBoxApp);
			this.Controls.Add(this.checkBoxApp);
			this.Controls.Add(this.textBoxUser);
			this.Controls.Add(this.checkBoxUser);
			this.Controls.Add(this.checkBoxTimeFrame);
			this.Controls.Add(this.panelSpecific);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.label4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "1002";
			this.Text = "Display Filter";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormSettings_HelpRequested);
			this.panelSpecific.ResumeLayout(false);
			this.panelSpecific.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Call before ShowDialog. An empty string for a text filter leaves that filter switched
		/// off.
		/// </summary>
		public void LoadData(bool isToday, DateTime start, DateTime end,
			string user, string app, string host, 
			string objectName, string text, string sqlServer,
			int eventClass, bool isAuditDisplay)
		{
			// The pickers keep their default values when no time window is requested.
			if (isToday)
			{
				// CheckedChanged fires only when the value actually changes, so the panel's
				// enabled state is also set directly rather than left to the handler.
				checkBoxTimeFrame.Checked = false;
				panelSpecific.Enabled = false;
			}
			else
			{
				checkBoxTimeFrame.Checked = true;
				panelSpecific.Enabled = true;
				// Both From pickers get the same start value. FromDate later takes the date part
				// of one and the time part of the other, so that moment is rebuilt.
				dateTimePickerFromDte.Value = start;
				dateTimePickerFromTime.Value = start;
				dateTimePickerToDte.Value = end;
				dateTimePickerToTime.Value = end;
			}
			// The combo must be filled before a selection index is set on it.
			FillEvents();
			textBoxApp.Text = app;
			textBoxHost.Text = host;
			textBoxObject.Text = objectName;
			textBoxText.Text = text;
			textBoxUser.Text = user;
			textBoxSQLServer.Text = sqlServer;
			// IndexOf compares the boxed int by value. An event class that is not offered, or -1,
			// gives index -1, which clears the selection. That leaves the combo text empty, so
			// checkBoxEvent stays unchecked below.
			comboBoxEvents.SelectedIndex = _values.IndexOf(eventClass);
			// Each filter is switched on only when a non-empty value was passed in. The
			// CheckedChanged handlers then enable the matching text box.
			checkBoxApp.Checked = textBoxApp.Text != "";
			checkBoxHost.Checked = textBoxHost.Text != "";
			checkBoxObject.Checked = textBoxObject.Text != "";
			checkBoxText.Checked = textBoxText.Text != "";
			checkBoxUser.Checked = textBoxUser.Text != "";
			checkBoxSQLServer.Checked = textBoxSQLServer.Text != "";
			// This relies on SelectedIndex having been set above. An empty combo text means the
			// event filter is off.
			checkBoxEvent.Checked = comboBoxEvents.Text != "";
			// This runs after the check states are set. A loaded value therefore stays in effect
			// but cannot be edited in audit mode.
			if (isAuditDisplay)
			{
				// The chained assignment disables the check box and its input in one step. User,
				// Host and Text stay editable in audit mode.
				checkBoxObject.Enabled = textBoxObject.Enabled = false;
				checkBoxApp.Enabled = textBoxApp.Enabled = false;
				checkBoxSQLServer.Enabled = textBoxSQLServer.Enabled = false;
				checkBoxEvent.Enabled = comboBoxEvents.Enabled = false;
			}
		}

		private void FillEvents()
		{
			comboBoxEvents.Items.Clear();
			// Each name is parsed back to its enum value so the switch can match it. The switch
			// has no default, so only the nine listed members are offered and all others are
			// skipped.
			string[] events = Enum.GetNames(typeof(Alravio.Listener.EventClass));
			foreach (string item in events)
			{
				switch( (Alravio.Listener.EventClass ) Enum.Parse( typeof(Alravio.Listener.EventClass), item) )
				{
					case Alravio.Listener.EventClass.Logon :
					case Alravio.Listener.EventClass.Logoff :
					case Alravio.Listener.EventClass.AuditAddLoginEvent:
					case Alravio.Listener.EventClass.AuditLoginEvent:
					case Alravio.Listener.EventClass.UserConfigurableEvent:
					case Alravio.Listener.EventClass.BackupRestore:
					case Alravio.Listener.EventClass.CreationObject:
					case Alravio.Listener.EventClass.CreationRule:
					case Alravio.Listener.EventClass.SQLServerInstance:
						comboBoxEvents.Items.Add(item);
						break;
				}
			}
			// _values must run parallel to comboBoxEvents.Items. The combo is Sorted, so items end
			// up in name order rather than enum order. That is why the values are read back from
			// the items after they are added. Index i in the combo must map to _values[i].
			for (int i = 0; i < comboBoxEvents.Items.Count; i++)
			{
				// The cast to int stores a boxed int. This is why IndexOf(eventClass) in LoadData
				// matches by value.
				_values.Add((int) ((Alravio.Listener.EventClass)
					Enum.Parse(typeof(Alravio.Listener.EventClass), (string) comboBoxEvents.Items[i])));
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The caller sees Cancel, which comes from the DialogResult set on this button in
			// InitializeComponent.
			Close();
		}

		#region Properties

		/// <summary>
		/// Example: if the user picks the third sorted name, SelectedIndex is 2 and the result is
		/// _values[2], the enum value parsed from that same name.
		/// </summary>
		public int FilterEventClass
		{
			// -1 means no event class filter, either because the box is unchecked or nothing is
			// selected.
			get { return checkBoxEvent.Checked && comboBoxEvents.SelectedIndex >= 0 ? (int) _values[comboBoxEvents.SelectedIndex] : -1;}
		}

		/// <summary>
		/// This property and the other text filters return the text whenever their box is checked,
		/// even if it is empty. A checked but empty filter therefore looks the same to the caller
		/// as an unchecked one.
		/// </summary>
		public string FilterApp
		{
			get { return checkBoxApp.Checked ? textBoxApp.Text : "";}
		}

		public string FilterUser
		{
			get { return checkBoxUser.Checked ? textBoxUser.Text : "";}
		}

		public string FilterHost
		{
			get { return checkBoxHost.Checked ? textBoxHost.Text : "";}
		}

		public string FilterSQLServer
		{
			get { return checkBoxSQLServer.Checked ? textBoxSQLServer.Text : "";}
		}

		public string FilterObject
		{
			get { return checkBoxObject.Checked ? textBoxObject.Text : "";}
		}

		public string FilterText
		{
			get { return checkBoxText.Checked ? textBoxText.Text : "";}
		}

		/// <summary>
		/// The date comes from one picker and the time from another. They are joined as text in the
		/// current culture and parsed back, so only the date part of the first and the time part of
		/// the second survive.
		/// </summary>
		public DateTime FromDate
		{
			get 
			{
				// The text round trip keeps only the precision that the current culture's short
				// date and long time patterns print.
				if (checkBoxTimeFrame.Checked)
						return DateTime.Parse(dateTimePickerFromDte.Value.ToShortDateString() + " " + dateTimePickerFromTime.Value.ToLongTimeString());
				else return DateTime.Now;
			}
		}

		/// <summary>
		/// Works like FromDate for the Until pickers. Without a time frame, both FromDate and
		/// ToDate return the current time, so only IsToday shows that the window is unused.
		/// </summary>
		public DateTime ToDate
		{
			get 
			{
				if (checkBoxTimeFrame.Checked)
						return DateTime.Parse(dateTimePickerToDte.Value.ToShortDateString() + " " + dateTimePickerToTime.Value.ToLongTimeString());
				else return DateTime.Now;
			}
		}

		/// <summary>
		/// True exactly when the time frame box is unchecked. This matches the isToday argument of
		/// LoadData.
		/// </summary>
		public bool IsToday
		{
			get {return !checkBoxTimeFrame.Checked;}
		}

		#endregion


		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set before Close so that ShowDialog returns OK. Cancel relies on the
			// button's own DialogResult.Cancel.
			DialogResult = DialogResult.OK;
			Close();	
		}

		private void FormSettings_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Tag holds the help topic id set in the designer. Any failure to open the help file
			// is ignored so the dialog stays usable.
			try
			{ System.Windows.Forms.Help.ShowHelp(this, Application.StartupPath + @"\AlravioIDSExpress.chm", HelpNavigator.TopicId, Tag);}
			catch{}
		}

		/// <summary>
		/// Enables the date and time pickers together only while a specific time window is chosen.
		/// </summary>
		private void checkBoxTimeFrame_CheckedChanged(object sender, System.EventArgs e)
		{
			panelSpecific.Enabled = checkBoxTimeFrame.Checked;
		}

		/// <summary>
		/// The text boxes start disabled in InitializeComponent. A box that LoadData leaves
		/// unchecked raises no event, yet its input still stays disabled.
		/// </summary>
		private void checkBoxUser_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxUser.Enabled = checkBoxUser.Checked;
		}

		private void checkBoxApp_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxApp.Enabled = checkBoxApp.Checked;
		}

		private void checkBoxHost_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxHost.Enabled = checkBoxHost.Checked;
		}

		private void checkBoxObject_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxObject.Enabled = checkBoxObject.Checked;
		}

		private void checkBoxText_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxText.Enabled = checkBoxText.Checked;
		}

		private void checkBoxSQLServer_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxSQLServer.Enabled = checkBoxSQLServer.Checked;
		}

		/// <summary>
		/// The combo starts disabled too. It is enabled only while the event filter is checked.
		/// </summary>
		private void checkBoxEvent_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxEvents.Enabled = checkBoxEvent.Checked;
		}
	}
}
