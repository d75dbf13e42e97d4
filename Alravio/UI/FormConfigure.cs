/*
 * Runs a Windows Forms dialog that creates or edits one listener. LoadData fills the tabs from a
 * stored listener, or leaves the designer defaults for a new one. Small child dialogs edit grid
 * cells and regular expressions. The OK handler rebuilds loggers, filters, event classes and
 * expressions from the controls and writes them to a per-listener file. The chosen server is
 * carried as Guid text in labelGuid. LoadServers and the combo handler keep that text current, and
 * the save and database editor read it. LoadData must run before OK, since it fills the server
 * list that validation needs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Configuration;

namespace Alravio.UI
{
	/// <summary>
	/// Summary description for FormConfigure.
	/// </summary>
	public class FormConfigure : System.Windows.Forms.Form
	{
        /// <summary>
        /// Kept internal so the same suffix is usable outside this form. Changing it changes the
        /// name of every file the OK handler writes.
        /// </summary>
        internal const string FILE_NAME = "evtclass.sxp";
        #region Winform Controls
        private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControlListener;
        private System.Windows.Forms.TabPage tabPageListener;
        private System.Windows.Forms.TabPage tabPageAdvFilter;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Code elsewhere finds the four grid columns by position. Cell 0 holds the data column
        /// name, 1 the operator, 2 the ';'-separated values and 3 the Edit link. Reordering them in
        /// the designer would break every handler that reads cells by index.
        /// </summary>
        private DataGridViewComboBoxColumn DataColumn;
        private DataGridViewComboBoxColumn Operator;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewLinkColumn Edit;
        /// <summary>
        /// Its state becomes StartListener after a successful save. LoadData hides it when an
        /// existing listener is edited, so for edits it keeps the designer's unchecked default.
        /// </summary>
        private CheckBox checkBoxStart;
        private TabPage tabPageEvents;
        private Label label4;
        private CheckBox checkBoxSQLBatchCompleted;
        private CheckBox checkBoxRPCCompleted;
        private CheckBox checkBoxAuditObjectPermission;
        private CheckBox checkBoxAddLogin;
        private CheckBox checkBoxAuditChangePwdEvt;
        private CheckBox checkBoxSQLStmtCompleted;
        private CheckBox checkBoxSPStmtCompleted;
        private Label label6;
        private TabPage tabPageAdvOptions;
        private Label label7;
        private CheckBox checkBoxExcludeSys;
        /// <summary>
        /// Represents the application-name NotLike filter on "AlravioAudit%". Loading sets it from
        /// that stored filter, and the save adds the filter back only from this box, so the grid
        /// never shows it.
        /// </summary>
        private CheckBox checkBoxExcludeMon;
        private CheckBox checkBoxExcludeLis;
        private CheckBox checkBoxRegExFilter;
        private LinkLabel linkLabelDelete;
        private LinkLabel linkLabelAdd;
        private LinkLabel linkLabelClearAll;
        private ComboBox comboBoxRegExOp;
        private LinkLabel linkLabelEdit;
        private ListBox listBoxRegEx;
        private Panel panelRegEx;
        private Button buttonManage;
        private ComboBox comboBoxServer;
        private LinkLabel linkLabelFreeTextEdit;
        private CheckBox checkBoxSuccessfulLogins;
        private CheckBox checkBoxFailedLogins;
        private TabPage tabPageAlerts;
        private Label label9;
        private Label label8;
        private CheckBox checkBoxSyslog;
        private Label label12;
        private CheckBox checkBoxSMTPAlerts;
        private Label label15;
        private CheckBox checkBoxHighImportance;
        private TextBox textBoxSMTPSubject;
        private CheckBox checkBoxSubjectLine;
        private TextBox textBoxCustom;
        private ComboBox comboBoxSeverity;
        private ComboBox comboBoxFacility;
        private Panel panelSyslog;
        private Panel panelSMTP;
        private Panel panel9;
        private CheckBox checkBoxCallExtern;
        private TextBox textBoxAssembly;
        private Label label16;
        private Button buttonAssemblyPick;
		private System.ComponentModel.IContainer components = null;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Its text is form state, not just display. The save looks up the server definition by it,
        /// the DatabaseID editor receives it, and LoadServers uses it to keep the selection across
        /// a reload.
        /// </summary>
        private Label labelGuid;
        private Label label5;
        private Label label3;
        /// <summary>
        /// Shows "&lt;new&gt;" until an existing listener is loaded, then the listener's internal
        /// name.
        /// </summary>
        private Label labelLsnGuid;
        #endregion

        /// <summary>
        /// Null for a new listener until OK creates one. For an edit it is the same object passed
        /// to LoadData, so the save changes that object in place.
        /// </summary>
        private Listener.Listener _listener = null;
        /// <summary>
        /// Empty for a new listener until the save assigns a fresh Guid string. For an edit it
        /// holds the stored internal name, which IsValid and the file path both use.
        /// </summary>
        private string _internalName = "";
        /// <summary>
        /// Filled by IsValid with one message per line and shown by the OK handler.
        /// </summary>
        private string _lastError = "";
        /// <summary>
        /// Only LoadData with a non-null listener clears this. A form that never loads a listener
        /// therefore saves as new.
        /// </summary>
        private bool _isNewListener = true;
        
        /// <summary>
        /// Set only just before a successful OK closes the form, so Cancel and failed saves leave
        /// it false.
        /// </summary>
        private bool _startListener = false;

		/// <summary>
		/// The designer defaults set here are what a new listener starts with: two events checked,
		/// three exclusion options checked, and the alert panels disabled. LoadData must still be
		/// called before OK can succeed, because it fills the server combo. IsValid rejects an
		/// empty server text.
		/// </summary>
		public FormConfigure()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

        private void FormConfigure_Load(object sender, EventArgs e)
        {

        }


        #region DataGridView Load

        /// <summary>
        /// These are the names of every DataColumn member, in declaration order.
        /// </summary>
        private string[] DataColumnNames
        {
            get
            {
                return Enum.GetNames(typeof(Listener.DataColumn));
            }
        }

        /// <summary>
        /// The names must parse as FilterOperators members, because AddRow compares them with
        /// Enum.GetName and the save reads the chosen text back with Enum.Parse. For example, a
        /// column that allows equality with ordering, plain ordering and Like gives Equal,
        /// NotEqual, LessThanOrEqual, GreaterThanOrEqual, LessThan, GreaterThan, Like, NotLike. The
        /// filter's value and operator play no part; only its capability flags do.
        /// </summary>
        private object[] GetFilterOperations(Listener.Filter filter)
        {
            ArrayList operatorNames = new ArrayList();

            
            // Operators are offered in a fixed order, so index 0 is the default choice for a row:
            // Equal when any equality is allowed, otherwise the first one available.
            if (filter.CanApplyEqualAndLessOrGreaterFilter ) 
            { 
                operatorNames.Add("Equal"); 
                operatorNames.Add("NotEqual");
                operatorNames.Add("LessThanOrEqual");
                operatorNames.Add("GreaterThanOrEqual");
            }

            // The equality pair is added here only when the block above did not already add it, so
            // no name appears twice.
            if ( filter.CanApplyEqualOrNotEqualFilter && !filter.CanApplyEqualAndLessOrGreaterFilter) 
            {
                operatorNames.Add("Equal"); 
                operatorNames.Add("NotEqual");
            }
            if ( filter.CanApplyLessOrGreaterFilter) 
            {
                operatorNames.Add("LessThan"); 
                operatorNames.Add("GreaterThan");
            }
            if ( filter.CanApplyLikeOrNotLikeFilter) 
            {
                operatorNames.Add("Like"); 
                operatorNames.Add("NotLike");
            }

            // With no flag set the array is empty. AddRow and CellEnter then throw when reading
            // item 0, and their catch blocks only trace the error.
            return operatorNames.ToArray();
        }

        /// <summary>
        /// Returns the text after the first '=' that follows the key, up to the next ';' or the end
        /// of the string. For example, key "Database" in "Server=a;Database=b" gives "b". A key
        /// that is not found gives "".
        /// </summary>
        private string ExtractNameValue( string connStr, string key )
        {
            string value = "";

            int end = 0;
            // Tracing key "Server" in "Server=a;Database=b": start is 0, the '=' is at 6 and the
            // ';' at 8, so Substring(7, 1) gives "a". The search is a plain substring match, so
            // the first occurrence of the key text wins.
            int start = connStr.IndexOf(key);

            if ( start < 0 ) return "";

            // If no '=' follows the key, start becomes -1 and the next IndexOf call throws. The
            // key must therefore be followed by '=' somewhere after it.
            start = connStr.IndexOf( "=", start);

            end = connStr.IndexOf( ";", start);

            if ( end < 0 ) value = connStr.Substring(start + 1);
            else value = connStr.Substring( start + 1, end - start - 1);

            return value;

        }

        /// <summary>
        /// Pass null for a new listener. Then only the server list, the default labels and the
        /// empty filter rows are set, and every other control keeps its designer default. For an
        /// existing listener, the controls are filled from its event manager, loggers and plug-in
        /// path before the grid rows are built.
        /// </summary>
        public void LoadData( Listener.Listener l )
        {

            List<Listener.DataColumn> listFilters = new List<Alravio.Listener.DataColumn>();

            // Defaults the expression mode to include. A stored listener that excludes on match
            // switches it to index 1 below.
            comboBoxRegExOp.SelectedIndex = 0;

            // Mail alerts can be chosen only when both a mail server address and a recipient are
            // configured.
            checkBoxSMTPAlerts.Enabled = Configuration.SMTP.SMTPAddress.Trim() != "" && Configuration.SMTP.SMTPTo.Trim() != "";

            // Loaded first so the combo already has items when an existing listener's server name
            // is selected below.
            LoadServers();
            
            // For a new listener labelGuid stays "<undefined>" until the user picks a server,
            // which rewrites it through SelectedIndexChanged.
            labelGuid.Text = "<undefined>";
            labelLsnGuid.Text = "<new>";

            // When editing an existing listener, the name box is locked because the internal name
            // and file are found from the listener ID.
            if ( l != null )
            {
                textBoxName.Enabled = false;
                // Reads the Guid straight from the stored server definition, so the label is set
                // even if selecting the combo item below fails.
                labelGuid.Text = Configuration.PredefinedServers.Get(l).Guid;
                labelLsnGuid.Text = Configuration.Storage.GetInternalNameFromID(l.ID);
                _isNewListener = false;
                // Same lookup as the label above. IsValid uses this copy to let the listener keep
                // its own name, and the save uses it to pick the file.
                _internalName = Configuration.Storage.GetInternalNameFromID(l.ID);
                _listener = l;
                // The listener ID is the name shown in the locked box. IsValid looks it up again
                // to test uniqueness.
                textBoxName.Text = l.ID;

                if ( Configuration.PredefinedServers.HasServerDef(_listener))
                {
                    try
                    {
                        // Setting the text of the drop-down list selects the matching item. That
                        // selection raises SelectedIndexChanged, which sets labelGuid again from
                        // the server name.
                        comboBoxServer.Text = Configuration.PredefinedServers.Get(_listener).ServerName;
                    }
                    catch ( Exception ex )
                    {
                        // A failed selection is only traced, and the form still loads with the
                        // Guid already taken from the definition.
                        Debug.Log.Trace(ex.Message);
                    }

                }

                // Restoring the events replaces the designer defaults. An existing listener shows
                // exactly its saved events, not the default two.
                if ( _listener.EventManager != null && _listener.EventManager.EventClasses != null )
                    SetSelectedEvents();

                // Both flags map one to one onto their checkboxes, and the save writes them back
                // the same way.
                checkBoxExcludeLis.Checked = _listener.EventManager.ExcludeCurrentApplicationName;
                checkBoxExcludeSys.Checked = _listener.EventManager.ExcludeSystemIDs;
                // Cleared before the grid rows are built, because GetFilterByDataColumn sets it
                // back to true when it meets the stored marker filter. Moving this line after the
                // AddRow calls would lose that state on every edit.
                checkBoxExcludeMon.Checked = false;

                // hide start at exit at for now until service mode..
                checkBoxStart.Visible = false;
                
                if ( _listener.EventManager.RegularExpressions != null && _listener.EventManager.RegularExpressions.Count > 0 )
                {
                    // Checking the box raises CheckedChanged, which enables the expression panel
                    // and the mode combo.
                    checkBoxRegExFilter.Checked = true;

                    // Index 0 of the operator list means include on match and index 1 means
                    // exclude. Save reads the same mapping back.
                    if ( !_listener.EventManager.RegularExpressions.IncludeWhenMatch ) comboBoxRegExOp.SelectedIndex = 1;

                    // Expressions are listed in stored order, and the save writes them back in
                    // list order.
                    for ( int i = 0; i < _listener.EventManager.RegularExpressions.Count; i++ )
                        listBoxRegEx.Items.Add(_listener.EventManager.RegularExpressions.RegularExpressions[i]);   
                }

                // Mail alerts stay usable when a mail server address is set, even if no recipient
                // is configured. Only the first SMTP logger found sets the controls.
                if ( Configuration.SMTP.SMTPAddress != "" )
                {
                    checkBoxSMTPAlerts.Enabled = true;
                    if ( _listener.LoggerManager != null && _listener.LoggerManager.LoggersCollection != null && _listener.LoggerManager.LoggersCollection.Count > 0 )
                    {
                        foreach( Listener.Logger.ILogger log in _listener.LoggerManager.LoggersCollection )
                        {
                            if ( log.LogType == Listener.Logger.LoggerType.SMTP )
                            {
                                // Setting Checked raises CheckedChanged, which enables panelSMTP
                                // when the logger is enabled.
                                checkBoxSMTPAlerts.Checked = log.Enabled;
                                checkBoxHighImportance.Checked = ((Listener.Logger.LoggerSMTP)log).Important;
                                textBoxSMTPSubject.Text = ((Listener.Logger.LoggerSMTP)log).Subject;
                                // A saved subject that is not empty means the subject option was
                                // on, since the save stores "" when it is off. Checking the box
                                // also enables the subject text box through its handler.
                                checkBoxSubjectLine.Checked = textBoxSMTPSubject.Text.Length > 0;
                                break;
                            }
                        }
                    }
                }
                else
                    checkBoxSMTPAlerts.Enabled = false;


                // Unlike the mail branch above, this needs only the syslog server setting to
                // enable the checkbox.
                if ( Configuration.Syslog.Server != "" )
                {
                    checkBoxSyslog.Enabled = true;
                    if ( _listener.LoggerManager != null && _listener.LoggerManager.LoggersCollection != null && _listener.LoggerManager.LoggersCollection.Count > 0 )
                    {
                        foreach( Listener.Logger.ILogger log in _listener.LoggerManager.LoggersCollection )
                        {
                            if ( log.LogType == Listener.Logger.LoggerType.Syslog )
                            {
                                // Setting Checked enables panelSyslog through the checkbox's
                                // CheckedChanged handler.
                                checkBoxSyslog.Checked = log.Enabled;
                                // The custom format "0 - " writes the number followed by the
                                // literal " - ". For example, 4 becomes "4 - ". FindString does a
                                // prefix match, so "1 - " matches "1 - User-Level" and not "10 -
                                // Security". If no item matches, FindString returns -1, and
                                // setting that as the index clears the selection.
                                comboBoxFacility.SelectedIndex = 
                                    comboBoxFacility.FindString(((int)((Listener.Logger.LoggerSyslog)log).SyslogFacility).ToString("0 - "));
                                comboBoxSeverity.SelectedIndex = 
                                    comboBoxSeverity.FindString(((int)((Listener.Logger.LoggerSyslog)log).SyslogSeverity).ToString("0 - "));
                                textBoxCustom.Text = ((Listener.Logger.LoggerSyslog)log).CustomMessage;
                                break;
                            }
                        }
                    }
                }
                else
                    checkBoxSyslog.Enabled = false;

                // A listener counts as calling a plug-in exactly when its assembly path is
                // non-empty. Both the checkbox and the picker controls follow that.
                buttonAssemblyPick.Enabled = checkBoxCallExtern.Checked =
                    textBoxAssembly.Enabled = (_listener.ExternalAssembly != "");

                // Setting Checked above raised CheckedChanged, which applies the same enabled
                // state to the path box and picker a second time.
                textBoxAssembly.Text = _listener.ExternalAssembly;

            }

            // Rows are added in this fixed order, one per column. Existing values come from
            // GetFilterByDataColumn, and a new listener gets empty rows with the Like operator.
            AddRow(GetFilterByDataColumn(Listener.DataColumn.ApplicationName));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.CPU));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.DatabaseID));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.Duration));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.HostName));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.LoginName));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.ObjectName));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.Reads));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.TextData));
            AddRow(GetFilterByDataColumn(Listener.DataColumn.Writes));

            return;


        }

        /// <summary>
        /// Builds one display filter per column from the saved filters. When there are none, it
        /// uses an empty value with the Like operator.
        /// </summary>
        private Listener.Filter GetFilterByDataColumn(Listener.DataColumn column)
        {

            // These defaults give a new listener, or a column with no stored filters, an empty row
            // using the Like operator.
            string strValue = "";
            Listener.SQLEvents.FilterOperators op = Listener.SQLEvents.FilterOperators.Like;
            Listener.SQLEvents.LogicalOperators append = Listener.SQLEvents.LogicalOperators.None;
                
            // A new listener has no stored filters to read, so the defaults above are returned
            // unchanged.
            if ( _listener != null )
            {

                // The whole stored filter list is scanned for each column, and only filters whose
                // DataColumn equals the requested one contribute.
                foreach (Listener.Filter f in _listener.EventManager.Filters)
                {
                    if (column.Equals(f.DataColumn))
                    {
                        // The stored value is lowered before comparing, so the marker saved as
                        // "AlravioAudit%" matches here and is kept out of the grid. Only its
                        // checkbox shows it.
                        if (!(f.Value.ToLower().Equals("alravioaudit%")))
                        {
                            op = f.FilterOp;
                            // Every stored filter on this column is joined into one cell text,
                            // each value with a trailing ';'. For example, filters "a" and "b"
                            // give "a;b;". The operator shown is the one from the last matching
                            // filter.
                            strValue = strValue + f.Value + ";";
                        }
                        else
                        {
                            checkBoxExcludeMon.Checked = true;
                        }
                    }
                }
            }


            // For example, two stored Like filters "sa" and "dbo" on LoginName give a row value of
            // "sa;dbo;". The save splits it on ';' and drops the empty last piece, so the same two
            // filters come back.
            Listener.Filter fNew = new Listener.Filter(strValue, column, op);
            return fNew;
        }

        /// <summary>
        /// Returns the index of the row whose first cell names the column, or -1 when none does.
        /// AddRow uses it to keep one row per column.
        /// </summary>
        private int GetDataColumnRowIndex(Listener.DataColumn column)
        {
            int i = 0;
            while (i < dataGridView1.Rows.Count)
            {
                string value = (string)dataGridView1.Rows[i].Cells[0].Value;

                // The parse is case-insensitive and throws if the cell text is not a DataColumn
                // name.
                Listener.DataColumn storedColumn = (Listener.DataColumn)Enum.Parse(typeof(Listener.DataColumn), value, true);


                if (storedColumn.Equals(column) ) return i;
                i++;

            }
            return -1;
        }


        /// <summary>
        /// Adds an empty Like filter for the column, or appends an empty value if a row for the
        /// column already exists.
        /// </summary>
        private void AddRow( Listener.DataColumn col)
        {
            Listener.Filter f = new Listener.Filter("", col, Listener.SQLEvents.FilterOperators.Like );
            AddRow( f );
        }

        /// <summary>
        /// Returns true only when a new row is added. Appending to an existing row, a filter that
        /// cannot be shown, and any caught error all give false. LoadData ignores the result.
        /// </summary>
        private bool AddRow( Listener.Filter f )
        {
            try
            {

                // There is at most one grid row per data column. When the column already has a
                // row, the new value is appended to that row's Value cell instead.
                if (this.GetDataColumnRowIndex(f.DataColumn) == -1)
                {
                    DataGridViewRow dgvRow = new DataGridViewRow();
                    DataGridViewCell[] cells = new DataGridViewCell[3];
                    DataGridViewComboBoxCell op = new DataGridViewComboBoxCell();
                    DataGridViewComboBoxCell append = new DataGridViewComboBoxCell();

                    DataGridViewTextBoxCell val = new DataGridViewTextBoxCell();
                    DataGridViewLinkCell edit = new DataGridViewLinkCell();
                    DataGridViewTextBoxCell col = new DataGridViewTextBoxCell();

                    // A filter whose CanFilter is false gets no row, and the method returns false.
                    if (f != null && f.CanFilter)
                    {

                        // Both names come from the enums, so they match the text that CellEnter
                        // and the save later parse back.
                        string strCol = Enum.GetName(typeof(Listener.DataColumn), f.DataColumn);
                        string strOp = Enum.GetName(typeof(Listener.SQLEvents.FilterOperators), f.FilterOp);

                        col.Value = strCol;

                        try
                        {
                            op.Items.AddRange(GetFilterOperations(f));
                            // If the saved operator is not allowed for this column, the row falls
                            // back to the first allowed operator.
                            if (op.Items.IndexOf(strOp) != -1) op.Value = op.Items[op.Items.IndexOf(strOp)];
                            else op.Value = op.Items[0];

                        }
                        catch { op.Value = op.Items[0]; }

                        op.ReadOnly = false;

                        // The value keeps any ';' separators built by GetFilterByDataColumn,
                        // including a trailing one.
                        val.Value = f.Value;
                        edit.Value = "Edit...";



                        // Cells are added in grid column order: name, operator, value, Edit link.
                        dgvRow.Cells.Add(col);
                        dgvRow.Cells.Add(op);
                        dgvRow.Cells.Add(val);
                        dgvRow.Cells.Add(edit);

                        dgvRow.Height = 20;

                        // The name cell is read-only, so the text that later handlers parse as a
                        // DataColumn can only be a name written here.
                        col.ReadOnly = true;

                        dataGridView1.Rows.Add(dgvRow);
                        return true;
                    }
                }
                else
                {
                    // Example: a row holding "a" and a new filter "b" becomes "a;b". A filter with
                    // an empty value leaves "a;".
                    int iCurRow = GetDataColumnRowIndex(f.DataColumn);

                    DataGridViewCell c = dataGridView1.Rows[iCurRow].Cells[2];
                    c.Value = c.Value + ";" + f.Value;
                }
            }
            catch (Exception err)
            {
                // Errors go both to the debugger output and to the application trace, and the
                // method then falls through to return false.
                System.Diagnostics.Debug.WriteLine(err.Message);
                Debug.Log.Trace(err.Message);
            }

            return false;
        }


        #endregion

        private void dataGridView1_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            return;
        }

        #region CellEnter
        /// <summary>
        /// Entering the operator cell rebuilds its drop-down list from the operators allowed for
        /// that row's column. The current value is kept when it is still in the list.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Only the operator column, index 1, is rebuilt. Entering any other cell leaves the
            // row untouched.
            if (e.ColumnIndex == 1)
            {
                // get data column...

                string strDataColumn = (string)dataGridView1[0, e.RowIndex].Value;
                // Null when the operator cell has never been given a value.
                string strOperator = (string)dataGridView1[1, e.RowIndex].Value;

                try
                {
                    // The column text comes from the row's own read-only cell, so the
                    // case-insensitive parse matches an enum name. An unknown name throws and is
                    // only traced.
                    Listener.DataColumn dc = (((Listener.DataColumn)Enum.Parse(typeof(Listener.DataColumn),
                        strDataColumn, true)));

                    // Like is assumed when the cell has no operator yet.
                    Listener.SQLEvents.FilterOperators filterOp = Listener.SQLEvents.FilterOperators.Like;

                    if (strOperator != null) filterOp =
                        ((Listener.SQLEvents.FilterOperators)Enum.Parse(typeof(Listener.SQLEvents.FilterOperators),
                        strOperator, true));

                    // This throwaway filter is built only to ask which operators its column
                    // allows. Its empty value plays no part.
                    Listener.Filter f = new Listener.Filter("", dc, filterOp);
                    // A detached combo cell is used to choose a value. Only its item list is
                    // copied onto the grid's own cell below.
                    DataGridViewComboBoxCell op = new DataGridViewComboBoxCell();

                    op.Items.AddRange(GetFilterOperations(f));

                    op.ReadOnly = false;

                    if (strOperator != null && op.Items.IndexOf(strOperator) >= 0) op.Value = op.Items[op.Items.IndexOf(strOperator)];
                    else op.Value = op.Items[0];

                    ((DataGridViewComboBoxCell)dataGridView1.Rows[e.RowIndex].Cells[1]).Items.Clear();

                    ArrayList operatorList = new ArrayList();
                    operatorList.AddRange(op.Items);
                    ((DataGridViewComboBoxCell)dataGridView1.Rows[e.RowIndex].Cells[1]).Items.AddRange(operatorList.ToArray());



                }
                catch (Exception err)
                {
                    // Both parses run before the items are cleared, so a failed parse leaves the
                    // cell's old list in place.
                    Debug.Log.Trace(err.Message);
                }
            }
        }
        #endregion

        #region Main Buttons
        /// <summary>
        /// Closes without saving. The designer gives this button DialogResult Cancel, which is what
        /// the caller sees.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
            return;
        }

        /// <summary>
        /// All problems are collected into _lastError, one per line, so the user sees every issue
        /// at once. The result is true only when none were found.
        /// </summary>
        private bool IsValid
        {
            get
            {
                // Reset on every read so that messages from an earlier attempt are not shown
                // again.
                _lastError = "";
                
                // Looks up the typed name as a listener ID. A result that is not empty means some
                // listener already uses the name.
                string internalName = Alravio.Configuration.Storage.GetInternalNameFromID(textBoxName.Text);

                // All nine event boxes are tested, and any one checked is enough to pass this
                // rule.
                if ( !checkBoxFailedLogins.Checked && !checkBoxAuditObjectPermission.Checked 
                    && !checkBoxAuditChangePwdEvt.Checked && !checkBoxAddLogin.Checked 
                    && !checkBoxRPCCompleted.Checked && !checkBoxSPStmtCompleted.Checked
                    && !checkBoxSQLBatchCompleted.Checked && !checkBoxSQLStmtCompleted.Checked
                    && !checkBoxSuccessfulLogins.Checked ) _lastError = _lastError + "At least one event must be selected" + Environment.NewLine;

                // A name that already resolves to an internal name is rejected unless it resolves
                // to this listener's own name, which allows an edit to keep its name.
                if ( internalName != "" && internalName.ToLower() != _internalName.ToLower() ) _lastError = _lastError + "Listener name must be unique" + Environment.NewLine;

                // A name made only of whitespace counts as empty.
                if ( textBoxName.Text.Trim().Length == 0 ) _lastError = _lastError + "Listener name cannot be empty" + Environment.NewLine;
                // The server combo is a drop-down list, so its text stays empty until an item is
                // selected.
                if ( comboBoxServer.Text.Trim().Length == 0 ) _lastError = _lastError + "Listener server name cannot be empty" + Environment.NewLine;
                
                return _lastError == "";
            }
        }

        /// <summary>
        /// Runs the whole save inside one try. It validates, creates or updates the listener,
        /// rebuilds the loggers, tests the plug-in and rebuilds filters, events and expressions. It
        /// then writes the file and records a self-audit event. Any exception shows its message and
        /// leaves the form open, and finally restores the cursor.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (!IsValid)
                {
                    MessageBox.Show("Some information is either missing or invalid. Please correct the following before proceeding:" + Environment.NewLine
                        + Environment.NewLine + _lastError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning inside the try still runs finally, which resets the cursor.
                    return;
                }

                if (_isNewListener)
                {
                    // Created only after validation passes. The ID, server and credentials are all
                    // assigned again below from the chosen server definition.
                    _listener = new Listener.Listener(comboBoxServer.Text, "", "", false, textBoxName.Text);

                }

                // The server definition is looked up by the Guid shown in labelGuid, not by the
                // combo text. The selection handlers must keep that label in step with the combo
                // box.
                Configuration.PredefinedServers.ServerDef serverDef = Configuration.PredefinedServers.Get(labelGuid.Text);

                // For an existing listener this changes the object passed to LoadData in place. An
                // exception later in the save leaves it partly updated.
                _listener.ID = textBoxName.Text;
                _listener.ServerName = serverDef.ServerName;
                _listener.UseSSPI = serverDef.IsSSPI;

                // With SSPI the stored user name and password are blanked, so no credentials are
                // saved for integrated logins.
                if ( _listener.UseSSPI )
                {
                    _listener.UID = "";
                    _listener.PWD = "";
                
                }
                else
                {
                    _listener.UID = serverDef.UID;
                    _listener.PWD = serverDef.PWD;
                }

                

                // The logger list is rebuilt from scratch on every save. The default SQL report
                // logger is always added first, and each alert logger is then added after it.
                if (_listener.LoggerManager.Count > 0) _listener.LoggerManager.Clear();

                // The report logger comes preconfigured from the application settings and is only
                // linked to this listener here.
                Listener.Logger.LoggerSQLServer sql = Configuration.DefaultReportServer.Get();
                sql.Listener = _listener;
                _listener.LoggerManager.Add(sql);

                // The logger is added whenever the checkbox is enabled, even when it is unchecked.
                // It is stored with Enabled false, so its subject and importance settings survive
                // for later edits.
                if (checkBoxSMTPAlerts.Enabled )
                {
                    Listener.Logger.LoggerSMTP log = Configuration.SMTP.Get();
                    log.Listener = _listener;

                    log.Enabled = checkBoxSMTPAlerts.Checked;
                    log.Important = checkBoxHighImportance.Checked;

                    // An unchecked subject option stores an empty subject, which LoadData reads
                    // back as unchecked.
                    if (checkBoxSubjectLine.Checked)
                        log.Subject = textBoxSMTPSubject.Text;
                    else
                        log.Subject = "";

                    _listener.LoggerManager.Add(log);
                }

                // check test .NET assembly call...

                _listener.ExternalAssembly = "";

                // Every type in the chosen assembly that implements IAuditAlert is created and
                // sent a test call. A type that throws is skipped. The path is kept if at least
                // one type passes.
                if (checkBoxCallExtern.Checked)
                {
                    // LoadFrom throws when the path cannot be loaded. The catch at the end shows
                    // that message, and nothing is saved.
                    Assembly a = Assembly.LoadFrom(textBoxAssembly.Text);
                    
                    // GetTypes can also throw, for example when a dependency cannot be resolved,
                    // with the same result.
                    Type[] types = a.GetTypes();

                    foreach ( Type t in types )
                    {
                        // The lookup goes by the interface's full name through GetInterface, not
                        // by comparing Type objects.
                        if ( null != t.GetInterface(typeof( Interfaces.IAuditAlert ).FullName))
                        {
                            Interfaces.IAuditAlert auditAlert = null;

                            try
                            {
                                // CreateInstance needs a public parameterless constructor. A type
                                // without one throws and is skipped by the empty catch, as is a
                                // failing OnTest call.
                                auditAlert = (Interfaces.IAuditAlert)Activator.CreateInstance(t);
                                auditAlert.OnTest("TEST CALL");
                                
                                // Written again for each passing type, and every write stores the
                                // same path.
                                _listener.ExternalAssembly = textBoxAssembly.Text;
                            }
                            catch { auditAlert = null; }
                            auditAlert = null;
                        }
                    }
                    // If no type passed, this exception stops the save before the filters, events
                    // and file are written. The catch below shows the message to the user.
                    if (_listener.ExternalAssembly == "") throw new Exception("External Assembly Error: " + textBoxAssembly.Text + 
                        " does not implement interface IAuditAlert. Listener cannot be saved.");
                }




                if ( checkBoxSyslog.Enabled )
                {
                    Listener.Logger.LoggerSyslog log = Configuration.Syslog.Get();
                    log.Listener = _listener;

                    // With no selection, the logger keeps whatever severity
                    // Configuration.Syslog.Get returned.
                    if ( comboBoxSeverity.SelectedIndex >= 0)
                    {
                        // The first two characters of the item text hold the level number: "3 -
                        // Error" gives "3 ", and "10 - Security" gives "10". Convert.ToInt32
                        // accepts the trailing space of a one-digit prefix, and the number is then
                        // cast straight to the enum.
                        int strSeverity = Convert.ToInt32(comboBoxSeverity.Text.Substring(0, 2));
                        log.SyslogSeverity = (Listener.Logger.LoggerSyslog.Severity)strSeverity;
                    }

                    if (comboBoxFacility.SelectedIndex >= 0)
                    {
                        // Facility example: "4 - Security" gives "4 ", which converts to 4, while
                        // "16 - Local 10" gives 16.
                        int strFacility = Convert.ToInt32(comboBoxFacility.Text.Substring(0, 2));
                        log.SyslogFacility = (Listener.Logger.LoggerSyslog.Facility)strFacility;
                    }

                    // As with mail, the logger is stored even when unchecked, with Enabled false,
                    // so its facility, severity and message survive for later edits.
                    log.Enabled = checkBoxSyslog.Checked;
                    log.CustomMessage = textBoxCustom.Text;

                    _listener.LoggerManager.Add(log);
                }

                // update filters

                if (_listener.EventManager.Filters == null) _listener.EventManager.Filters = new List<Listener.Filter>();

                // Filters are rebuilt entirely from the grid. Any filter on a column that has no
                // grid row is lost here.
                _listener.EventManager.Filters.Clear();


                // Rows are read in grid order, so the stored filters follow the same column order
                // that LoadData used.
                for (int row = 0; row < dataGridView1.Rows.Count; row++)
                {


                    // One grid cell can hold several values separated by ';'. For example,
                    // "sysobjects;sysusers;xp_%" becomes three filters with the row's operator.
                    // Empty pieces, as in "a;;b", are dropped.
                    if (dataGridView1.Rows[row].Cells[2].Value != null && ((string)dataGridView1.Rows[row].Cells[2].Value != ""))
                    {
                        string[] vals = ((string)dataGridView1.Rows[row].Cells[2].Value).Split(new char[] { ';' });

                        int c = 0;
                        foreach (string s in vals)
                        {
                            if (s != null && s != "")
                            {
                                // The name and operator are read again for every piece, and every
                                // piece of one row gets that row's column and operator.
                                string strDataColumn = (string)dataGridView1.Rows[row].Cells[0].Value;
                                string strOperator = (string)dataGridView1.Rows[row].Cells[1].Value;

                                Alravio.Listener.DataColumn dc = (((Listener.DataColumn)Enum.Parse(typeof(Alravio.Listener.DataColumn),
                                    strDataColumn, true)));
                                // The operator text must be a FilterOperators name. AddRow and
                                // CellEnter only put such names into the cell, so the parse
                                // succeeds for values written by this form.
                                Listener.SQLEvents.FilterOperators filterOp =
                                    (Listener.SQLEvents.FilterOperators)Enum.Parse(typeof(Listener.SQLEvents.FilterOperators),
                                    strOperator, true);

                                Listener.SQLEvents.LogicalOperators logicalOp = Alravio.Listener.SQLEvents.LogicalOperators.None;

                                if (filterOp == Listener.SQLEvents.FilterOperators.Equal || filterOp == Listener.SQLEvents.FilterOperators.Like)
                                    logicalOp = Alravio.Listener.SQLEvents.LogicalOperators.OR;


                                // The marker value on the application-name column is skipped here
                                // and added once below from the checkbox. Typing it into the grid
                                // therefore cannot create a duplicate. The same text on any other
                                // column is kept as an ordinary filter.
                                if (!(s.ToLower().Equals("alravioaudit%") && dc.Equals(Listener.DataColumn.ApplicationName)))
                                {
                                    Listener.Filter f =
                                        new Alravio.Listener.Filter(s, dc, filterOp);
                                    _listener.EventManager.Filters.Add(f);
                                    c++;
                                }
                            }
                        }
                        
                    }
                }

                _listener.EventManager.ExcludeCurrentApplicationName = checkBoxExcludeLis.Checked;
                _listener.EventManager.ExcludeSystemIDs = checkBoxExcludeSys.Checked;

                // Added after the grid filters, so when the box is checked the marker is the last
                // filter in the list.
                if ( checkBoxExcludeMon.Checked ) _listener.EventManager.Filters.Add(
                    new Alravio.Listener.Filter( "AlravioAudit%", Alravio.Listener.DataColumn.ApplicationName, Listener.SQLEvents.FilterOperators.NotLike ));


                // The saved event classes are rebuilt from the checkboxes. Each class then gets
                // the same sixteen data columns added to it.
                if (_listener.EventManager.EventClasses == null) _listener.EventManager.EventClasses = new List<Listener.SQLEventClasses.IEventClass>();
                // Clearing first means that events unchecked since load are dropped from the saved
                // listener.
                _listener.EventManager.EventClasses.Clear();

                _listener.EventManager.AddRange( SelectedEvents, true);

                
                // Each class gets its own new column objects, not shared instances.
                foreach ( Listener.SQLEventClasses.IEventClass ec in _listener.EventManager.EventClasses)
                {
                    ec.Add( new Listener.SQLEvents.SQLEventApplicationName());
                    ec.Add( new Listener.SQLEvents.SQLEventClientProcessID());
                    ec.Add( new Listener.SQLEvents.SQLEventDatabaseName());
                    ec.Add( new Listener.SQLEvents.SQLEventDBUserName());
                    ec.Add( new Listener.SQLEvents.SQLEventNTUserName());
                    ec.Add( new Listener.SQLEvents.SQLEventNTDomainName());
                    ec.Add( new Listener.SQLEvents.SQLEventHostName());
                    ec.Add( new Listener.SQLEvents.SQLEventLoginName());
                    ec.Add( new Listener.SQLEvents.SQLEventLoginSID());
                    ec.Add( new Listener.SQLEvents.SQLEventStartTime());
                    ec.Add( new Listener.SQLEvents.SQLEventTextData());
                    ec.Add( new Listener.SQLEvents.SQLEventEndTime());
                    ec.Add( new Listener.SQLEvents.SQLEventReads());
                    ec.Add( new Listener.SQLEvents.SQLEventDuration());
                    ec.Add( new Listener.SQLEvents.SQLEventCPU());
                    ec.Add( new Listener.SQLEvents.SQLEventWrites());

                }

                // Regular expressions are cleared first. They are stored only when the option is
                // checked and the list has at least one entry, and the list order is kept.
                _listener.EventManager.RegularExpressions = null;

                if ( checkBoxRegExFilter.Checked )
                {
                    // A checked option with an empty list stores no expressions, and LoadData then
                    // shows the option unchecked.
                    if ( listBoxRegEx.Items.Count > 0 )
                    {
                        _listener.EventManager.RegularExpressions = new Alravio.Listener.FilterRegEx();
                        for ( int i = 0; i < listBoxRegEx.Items.Count; i ++ )
                            _listener.EventManager.RegularExpressions.RegularExpressions.Add( listBoxRegEx.Items[i].ToString() );

                        // Index 1 of the operator list means exclude on match; any other index
                        // means include.
                        _listener.EventManager.RegularExpressions.IncludeWhenMatch = ((comboBoxRegExOp.SelectedIndex == 1)?false:true);
                    }
                    
                }
                

                // A new listener gets its internal name only here, after validation and the
                // plug-in test have passed. A failed save therefore leaves _internalName empty.
                // The name also forms the file name, as in "<guid>_evtclass.sxp" in the startup
                // folder.
                if ( _isNewListener ) _internalName = Guid.NewGuid().ToString();



                // The IsActive flag is read with the internal name being saved, so an existing
                // listener keeps its active state across edits.
                Configuration.Storage.SaveListenerManagerConfig(
                    _listener, 
                    Application.StartupPath + @"\" + _internalName + "_" + FILE_NAME, 
                    Configuration.Storage.IsActive(_internalName),
                    _internalName, labelGuid.Text );

                // The audit text names the listener, its internal name and whether each alert type
                // is checked, for example "Payroll(<guid> - SMTP:Enabled - Syslog:Disabled)".
                if ( _isNewListener )
                    Configuration.SelfAuditEvents.StoreEvent( Configuration.SelfAuditEvents.SelfAudit.ListenerAdded, textBoxName.Text + "(" +
                        _internalName + " - SMTP:" + ((checkBoxSMTPAlerts.Checked)?"Enabled":"Disabled") + " - Syslog:" +
                        ((checkBoxSyslog.Checked)?"Enabled":"Disabled" ) + ")" );
                else
                    Configuration.SelfAuditEvents.StoreEvent( Configuration.SelfAuditEvents.SelfAudit.ListenerModified, textBoxName.Text + "(" +
                        _internalName + " - SMTP:" + ((checkBoxSMTPAlerts.Checked)?"Enabled":"Disabled") + " - Syslog:" +
                        ((checkBoxSyslog.Checked)?"Enabled":"Disabled" ) + ")" );

                // DialogResult is set before Close so the caller sees OK. The start flag is
                // captured only on a successful save.
                DialogResult = DialogResult.OK;
                _startListener = checkBoxStart.Checked;
                Close();
            }
            catch (Exception err)
            {
                // Reached for failures such as the plug-in check, an assembly load error or a
                // parse error. The form stays open so the user can correct the input and press OK
                // again.
                MessageBox.Show(err.Message, "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Stored classes whose ID has no checkbox are dropped by the setter, so saving again
        /// removes them from the listener.
        /// </summary>
        private void SetSelectedEvents()
        {
            List<Listener.EventClass> selectedEvents = new List<Listener.EventClass>();

            if ( _listener != null && _listener.EventManager != null && _listener.EventManager.EventClasses != null )
                foreach( Listener.SQLEventClasses.IEventClass ec in _listener.EventManager.EventClasses )
                    selectedEvents.Add(ec.EventClassID );

            // The setter below clears every event checkbox before setting the listed ones, so the
            // form shows only these events.
            SelectedEvents = selectedEvents.ToArray();
        }

        /// <summary>
        /// The getter and setter cover the same nine event classes. A class added to one must also
        /// be added to the other and to the check in IsValid.
        /// </summary>
        private Listener.EventClass[] SelectedEvents
        {
            get
            {


                List<Listener.EventClass> arr = new List<Listener.EventClass>();

                // The order of these checks decides the order of event classes in the saved
                // listener.
                if (checkBoxAddLogin.Checked) arr.Add(Listener.EventClass.AuditAddLogin);
                if (checkBoxAuditChangePwdEvt.Checked) arr.Add(Listener.EventClass.AuditChangePassword);
                if (checkBoxAuditObjectPermission.Checked) arr.Add(Listener.EventClass.AuditObjectPermission);
                if (checkBoxRPCCompleted.Checked) arr.Add(Listener.EventClass.RPCCompleted);
                if (checkBoxSPStmtCompleted.Checked) arr.Add(Listener.EventClass.SPStmtCompleted);
                if (checkBoxSQLBatchCompleted.Checked) arr.Add(Listener.EventClass.SQLBatchCompleted);
                if (checkBoxSQLStmtCompleted.Checked) arr.Add(Listener.EventClass.SQLStmtCompleted);
                if (checkBoxSuccessfulLogins.Checked) arr.Add(Listener.EventClass.SuccessfulLogin);
                if (checkBoxFailedLogins.Checked) arr.Add(Listener.EventClass.FailedLogin);

                return arr.ToArray();

            }
            // Unknown event classes are ignored, and a null value leaves every box unchecked.
            set
            {
                checkBoxAddLogin.Checked = false;
                checkBoxAuditChangePwdEvt.Checked = false;
                checkBoxAuditObjectPermission.Checked = false;
                checkBoxRPCCompleted.Checked = false;
                checkBoxSPStmtCompleted.Checked = false;
                checkBoxSQLBatchCompleted.Checked = false;
                checkBoxSQLStmtCompleted.Checked = false;
                checkBoxSuccessfulLogins.Checked = false;
                checkBoxFailedLogins.Checked = false;

                if (value != null)
                {
                    foreach (Listener.EventClass cls in value)
                    {
                        switch (cls)
                        {
                            case Listener.EventClass.AuditAddLogin: checkBoxAddLogin.Checked = true; break;
                            case Listener.EventClass.AuditChangePassword: checkBoxAuditChangePwdEvt.Checked = true; break;
                            case Listener.EventClass.AuditObjectPermission: checkBoxAuditObjectPermission.Checked = true; break;
                            case Listener.EventClass.RPCCompleted: checkBoxRPCCompleted.Checked = true; break;
                            case Listener.EventClass.SPStmtCompleted: checkBoxSPStmtCompleted.Checked = true; break;
                            case Listener.EventClass.SQLBatchCompleted: checkBoxSQLBatchCompleted.Checked = true; break;
                            case Listener.EventClass.SQLStmtCompleted: checkBoxSQLStmtCompleted.Checked = true; break;
                            case Listener.EventClass.SuccessfulLogin: checkBoxSuccessfulLogins.Checked = true; break;
                            case Listener.EventClass.FailedLogin: checkBoxFailedLogins.Checked = true; break;


                        }
                    }

                }

            }
        }


        /// <summary>
        /// True only when OK saved successfully while the start box was checked. Cancel or a failed
        /// save leaves it false.
        /// </summary>
        public bool StartListener
        {
            get
            {
                return _startListener;
            }
        }

        /// <summary>
        /// This reads the ID of the current listener, so it requires a loaded or saved listener. It
        /// is null before one exists.
        /// </summary>
        public string InternalName
        {
            get
            {
                return Configuration.Storage.GetInternalNameFromID( _listener.ID );
            }
        }
        #endregion


        private void buttonTestConnection_Click(object sender, EventArgs e)
        {
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 3 is the Edit link. Clicks on any other cell are ignored.
            if (e.ColumnIndex == 3)
            {
                string value = "";
                DialogResult result = DialogResult.Cancel;

                // Null when the cell has never held a value, and both editors receive it as it is.
                string curValue = (string)dataGridView1.Rows[e.RowIndex].Cells[2].Value;
                string col = (string)dataGridView1.Rows[e.RowIndex].Cells[0].Value;

                // The DatabaseID column uses a separate editor that is given the selected server's
                // Guid.
                if (col.ToLower() == "databaseid")
                {
                    QuickDBEdit ui = new QuickDBEdit(curValue, labelGuid.Text);
                    result = ui.ShowDialog(this);
                    value = ui.Values;
                    // Values is read before Dispose, so the editor's result is captured first.
                    ui.Dispose();
                }
                else
                {
                    QuickEdit ui = new QuickEdit(curValue);
                    result = ui.ShowDialog(this);
                    value = ui.Values;
                    ui.Dispose();
                }

                // Any result other than Cancel replaces the whole cell text with the editor's
                // values.
                if (result != DialogResult.Cancel) dataGridView1.Rows[e.RowIndex].Cells[2].Value = value;
               
            }
        }

        private void checkBoxLoggingSSPI_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void FormConfigure_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
             try
                {
                   // The help topic ID is taken from the form's Tag, which the designer sets to
                   // "1003".
                   System.Windows.Forms.Help.ShowHelp(this, 
                        Application.StartupPath + "\\DranoNex.chm", 
                        HelpNavigator.TopicId, Tag);

                }
                catch ( Exception ex )
                { Debug.Log.Trace(ex.Message); }
        }

        private void linkLabelClearAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Asks first because the list is emptied at once. Choosing No leaves it untouched.
            if ( MessageBox.Show("You are about to delete all Regular Expressions. Proceed?", 
                    "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes )
            {
                listBoxRegEx.Items.Clear();
            }
            
        }

        private void linkLabelDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With the list box's default single selection there is at most one selected index,
            // but the loop below handles several.
            if ( listBoxRegEx.SelectedIndices.Count > 0 )
            {
                if (MessageBox.Show("You are about to delete the selected Regular Expressions. Proceed?",
                        "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Selected items are removed from the highest index down, so the indices still
                    // to be removed stay valid.
                    int i = listBoxRegEx.SelectedIndices.Count;
                    for (int z = i - 1; z >= 0; z-- )
                        listBoxRegEx.Items.RemoveAt(listBoxRegEx.SelectedIndices[z]);
                }
            }
        }

        private void linkLabelAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FormRegEx f = new FormRegEx();
            f.ShowDialog(this);
            // Only OK with text that is not blank adds an entry. The same expression may be added
            // more than once.
            if ( f.DialogResult == DialogResult.OK )
            {
                // Blank input is ignored, so the list never holds an empty expression added from
                // this dialog.
                if ( f.RegEx.Trim() != "" )
                {
                    listBoxRegEx.Items.Add(f.RegEx);
                }
            }
            // Disposed after RegEx is read, since a form shown with ShowDialog is not disposed
            // when it closes.
            f.Dispose();
        }

        private void checkedListBoxRegEx_DoubleClick(object sender, EventArgs e)
        {
            // A double-click edits the selected expression in place and keeps its position in the
            // list.
            if ( listBoxRegEx.SelectedIndex >= 0 )
            {
                string val = listBoxRegEx.SelectedItem.ToString();
                FormRegEx f = new FormRegEx( val );
                f.ShowDialog(this);
                if ( f.DialogResult == DialogResult.OK )
                {
                    if ( f.RegEx.Trim() != "" )
                    {
                        // A blank edit leaves the old expression as it was.
                        listBoxRegEx.Items[listBoxRegEx.SelectedIndices[0]] = f.RegEx;
                    }
                }
            }
        }

        private void linkLabelEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Performs the same edit as the double-click handler, reached from the link instead.
            if ( listBoxRegEx.SelectedIndex >= 0 )
            {
                string val = listBoxRegEx.SelectedItems[0].ToString();
                FormRegEx f = new FormRegEx( val );
                f.ShowDialog(this);
                if ( f.DialogResult == DialogResult.OK )
                {
                    if ( f.RegEx.Trim() != "" )
                    {
                        listBoxRegEx.Items[listBoxRegEx.SelectedIndices[0]] = f.RegEx;
                    }
                }
            }
        }

        private void checkBoxRegExFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts both disabled, so they stay locked until the option is checked,
            // either by the user or by LoadData.
            panelRegEx.Enabled = checkBoxRegExFilter.Checked;
            comboBoxRegExOp.Enabled = checkBoxRegExFilter.Checked;
        }

        private void linkLabelFreeTextEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Example: items "a" and "b" give "a", newline, "b", newline, one expression per
                // line with a trailing line break.
                string regexList = "";

                foreach (string str in listBoxRegEx.Items)
                    regexList = regexList + str + Environment.NewLine;

                FreeTextEdit f = new FreeTextEdit(regexList);
                f.ShowDialog( this );
                if ( f.DialogResult == DialogResult.OK )
                {
                    listBoxRegEx.Items.Clear();
                    // The free text is split into one expression per line. Blank lines are dropped
                    // and the list is replaced wholesale.
                    string[] strNewList = f.NewValue.Split( new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries );
                    // Lines holding only spaces are not removed by the split and become entries.
                    foreach ( string str in strNewList )
                        if ( str != "" )listBoxRegEx.Items.Add( str );
                }
            }
            catch (Exception err) { Debug.Log.Trace(err.Message); }
        }

        private void checkBoxSMTPAlerts_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the panel also disables the importance and subject controls inside it,
            // though their values are kept.
            panelSMTP.Enabled = checkBoxSMTPAlerts.Checked;
        }

        private void checkBoxSyslog_CheckedChanged(object sender, EventArgs e)
        {
            panelSyslog.Enabled = checkBoxSyslog.Checked;
        }

        private void checkBoxSubjectLine_CheckedChanged(object sender, EventArgs e)
        {
            textBoxSMTPSubject.Enabled = checkBoxSubjectLine.Checked;
        }

        private void checkBoxCallExtern_CheckedChanged(object sender, EventArgs e)
        {

            // The assembly path box and its picker follow the checkbox state.
            buttonAssemblyPick.Enabled = textBoxAssembly.Enabled = checkBoxCallExtern.Checked;


        }

        private void buttonAssemblyPick_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = "Select .NET Assembly";
            openFileDialog1.Multiselect = false;
            openFileDialog1.InitialDirectory = Application.StartupPath;
            // Starts from the current path so that the dialog opens on the file already chosen.
            openFileDialog1.FileName = textBoxAssembly.Text;
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.CheckPathExists = true;

            DialogResult x = openFileDialog1.ShowDialog( this );
            // Cancel keeps the existing path text.
            if ( x == DialogResult.OK )
            {
                textBoxAssembly.Text = openFileDialog1.FileName;
            }

        }

        private void buttonManage_Click(object sender, EventArgs e)
        {
            try
            {
                FormDefineServers f = new FormDefineServers();
                // The server list is reloaded after any result but Cancel, and the current
                // selection is kept by Guid.
                if (f.ShowDialog(this) != DialogResult.Cancel) LoadServers();

                
            }
            catch (Exception err)
            {
                Debug.Log.Trace(err.Message);
            }
        }

        /// <summary>
        /// The current selection is remembered by Guid across a reload. The label is cleared and
        /// set again only if that Guid is still registered, so a removed server leaves it empty.
        /// </summary>
        private void LoadServers()
        {
            // Captured first because the label is cleared next and is rewritten by the selection
            // below.
            string currentGuid = labelGuid.Text;
            labelGuid.Text = "";

            comboBoxServer.Items.Clear();

            foreach (Configuration.PredefinedServers.ServerDef serverDef in Configuration.PredefinedServers.RegisteredServers)
            {
                // Add returns the new item's index, which is used to select it.
                int idx = comboBoxServer.Items.Add(serverDef.ServerName);
                if ( currentGuid != "" && currentGuid == serverDef.Guid )
                {
                    // Selecting raises SelectedIndexChanged, which sets the label from the first
                    // definition with this name. The next line then puts back the exact Guid,
                    // which matters when two definitions share a name.
                    comboBoxServer.SelectedIndex = idx;
                    labelGuid.Text = currentGuid;
                }
                
            }
        }

        /// <summary>
        /// The first registered server with a matching name wins. Two definitions with the same
        /// server name therefore map to the first one's Guid.
        /// </summary>
        private void comboBoxServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (Configuration.PredefinedServers.ServerDef serverDef in Configuration.PredefinedServers.RegisteredServers)
            {
                // The match is exact and case-sensitive text equality.
                if( serverDef.ServerName == comboBoxServer.Text)
                {
                    labelGuid.Text = serverDef.Guid;
                    break;
                }

            }
        }




















        #region Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// When disposing is true, the designer's component container is released here, and the
			// base class then disposes the form and its controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigure));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControlListener = new System.Windows.Forms.TabControl();
            this.tabPageListener = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelLsnGuid = new System.Windows.Forms.Label();
            this.labelGuid = new System.Windows.Forms.Label();
            this.comboBoxServer = new System.Windows.Forms.ComboBox();
            this.buttonManage = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPageAdvFilter = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.DataColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Operator = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Edit = new System.Windows.Forms.DataGridViewLinkColumn();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPageEvents = new System.Windows.Forms.TabPage();
            this.checkBoxSuccessfulLogins = new System.Windows.Forms.CheckBox();
            this.checkBoxFailedLogins = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxSPStmtCompleted = new System.Windows.Forms.CheckBox();
            this.checkBoxSQLStmtCompleted = new System.Windows.Forms.CheckBox();
            this.checkBoxAuditChangePwdEvt = new System.Windows.Forms.CheckBox();
            this.checkBoxAddLogin = new System.Windows.Forms.CheckBox();
            this.checkBoxAuditObjectPermission = new System.Windows.Forms.CheckBox();
            this.checkBoxRPCCompleted = new System.Windows.Forms.CheckBox();
            this.checkBoxSQLBatchCompleted = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPageAdvOptions = new System.Windows.Forms.TabPage();
            this.panelRegEx = new System.Windows.Forms.Panel();
            this.linkLabelFreeTextEdit = new System.Windows.Forms.LinkLabel();
            this.linkLabelAdd = new System.Windows.Forms.LinkLabel();
            this.listBoxRegEx = new System.Windows.Forms.ListBox();
            this.linkLabelDelete = new System.Windows.Forms.LinkLabel();
            this.linkLabelEdit = new System.Windows.Forms.LinkLabel();
            this.linkLabelClearAll = new System.Windows.Forms.LinkLabel();
            this.comboBoxRegExOp = new System.Windows.Forms.ComboBox();
            this.checkBoxRegExFilter = new System.Windows.Forms.CheckBox();
            this.checkBoxExcludeMon = new System.Windows.Forms.CheckBox();
            this.checkBoxExcludeLis = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxExcludeSys = new System.Windows.Forms.CheckBox();
            this.tabPageAlerts = new System.Windows.Forms.TabPage();
            this.panel9 = new System.Windows.Forms.Panel();
            this.buttonAssemblyPick = new System.Windows.Forms.Button();
            this.textBoxAssembly = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.checkBoxCallExtern = new System.Windows.Forms.CheckBox();
            this.panelSMTP = new System.Windows.Forms.Panel();
            this.textBoxSMTPSubject = new System.Windows.Forms.TextBox();
            this.checkBoxHighImportance = new System.Windows.Forms.CheckBox();
            this.checkBoxSubjectLine = new System.Windows.Forms.CheckBox();
            this.panelSyslog = new System.Windows.Forms.Panel();
            this.textBoxCustom = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxSeverity = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxFacility = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.checkBoxSyslog = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.checkBoxSMTPAlerts = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxStart = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControlListener.SuspendLayout();
            this.tabPageListener.SuspendLayout();
            this.tabPageAdvFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel8.SuspendLayout();
            this.tabPageEvents.SuspendLayout();
            this.tabPageAdvOptions.SuspendLayout();
            this.panelRegEx.SuspendLayout();
            this.tabPageAlerts.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panelSMTP.SuspendLayout();
            this.panelSyslog.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOK.Location = new System.Drawing.Point(440, 0);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 22);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(349, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 22);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Database Server:";
            // 
            // tabControlListener
            // 
            this.tabControlListener.Controls.Add(this.tabPageListener);
            this.tabControlListener.Controls.Add(this.tabPageAdvFilter);
            this.tabControlListener.Controls.Add(this.tabPageEvents);
            this.tabControlListener.Controls.Add(this.tabPageAdvOptions);
            this.tabControlListener.Controls.Add(this.tabPageAlerts);
            this.tabControlListener.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlListener.Location = new System.Drawing.Point(14, 16);
            this.tabControlListener.Name = "tabControlListener";
            this.tabControlListener.SelectedIndex = 0;
            this.tabControlListener.Size = new System.Drawing.Size(515, 308);
            this.tabControlListener.TabIndex = 0;
            // 
            // tabPageListener
            // 
            this.tabPageListener.Controls.Add(this.label5);
            this.tabPageListener.Controls.Add(this.label3);
            this.tabPageListener.Controls.Add(this.labelLsnGuid);
            this.tabPageListener.Controls.Add(this.labelGuid);
            this.tabPageListener.Controls.Add(this.comboBoxServer);
            this.tabPageListener.Controls.Add(this.buttonManage);
            this.tabPageListener.Controls.Add(this.label18);
            this.tabPageListener.Controls.Add(this.textBoxName);
            this.tabPageListener.Controls.Add(this.label14);
            this.tabPageListener.Controls.Add(this.label1);
            this.tabPageListener.Location = new System.Drawing.Point(4, 22);
            this.tabPageListener.Name = "tabPageListener";
            this.tabPageListener.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageListener.Size = new System.Drawing.Size(507, 282);
            this.tabPageListener.TabIndex = 0;
            this.tabPageListener.Text = "Listener Configuration";
            this.tabPageListener.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 134);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Database Guid:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Listener Guid:";
            // 
            // labelLsnGuid
            // 
            this.labelLsnGuid.AutoSize = true;
            this.labelLsnGuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLsnGuid.Location = new System.Drawing.Point(120, 61);
            this.labelLsnGuid.Name = "labelLsnGuid";
            this.labelLsnGuid.Size = new System.Drawing.Size(0, 13);
            this.labelLsnGuid.TabIndex = 15;
            // 
            // labelGuid
            // 
            this.labelGuid.AutoSize = true;
            this.labelGuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGuid.Location = new System.Drawing.Point(120, 134);
            this.labelGuid.Name = "labelGuid";
            this.labelGuid.Size = new System.Drawing.Size(0, 13);
            this.labelGuid.TabIndex = 14;
            // 
            // comboBoxServer
            // 
            this.comboBoxServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxServer.FormattingEnabled = true;
            this.comboBoxServer.Location = new System.Drawing.Point(121, 95);
            this.comboBoxServer.Name = "comboBoxServer";
            this.comboBoxServer.Size = new System.Drawing.Size(246, 21);
            this.comboBoxServer.TabIndex = 1;
            this.comboBoxServer.SelectedIndexChanged += new System.EventHandler(this.comboBoxServer_SelectedIndexChanged);
            // 
            // buttonManage
            // 
            this.buttonManage.Location = new System.Drawing.Point(373, 93);
            this.buttonManage.Name = "buttonManage";
            this.buttonManage.Size = new System.Drawing.Size(75, 23);
            this.buttonManage.TabIndex = 2;
            this.buttonManage.Text = "Manage...";
            this.buttonManage.UseVisualStyleBackColor = true;
            this.buttonManage.Click += new System.EventHandler(this.buttonManage_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(120, 41);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(236, 12);
            this.label18.TabIndex = 13;
            this.label18.Text = "Enter a name for this Listener. The name must be unique.";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(121, 19);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(246, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(14, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(78, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "Listener Name:";
            // 
            // tabPageAdvFilter
            // 
            this.tabPageAdvFilter.Controls.Add(this.dataGridView1);
            this.tabPageAdvFilter.Controls.Add(this.panel8);
            this.tabPageAdvFilter.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdvFilter.Name = "tabPageAdvFilter";
            this.tabPageAdvFilter.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdvFilter.Size = new System.Drawing.Size(507, 282);
            this.tabPageAdvFilter.TabIndex = 3;
            this.tabPageAdvFilter.Text = "Filters";
            this.tabPageAdvFilter.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataColumn,
            this.Operator,
            this.Value,
            this.Edit});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(501, 237);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_DefaultValuesNeeded);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // DataColumn
            // 
            this.DataColumn.HeaderText = "Data Column";
            this.DataColumn.Name = "DataColumn";
            // 
            // Operator
            // 
            this.Operator.HeaderText = "Operator";
            this.Operator.Name = "Operator";
            // 
            // Value
            // 
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Edit
            // 
            this.Edit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Edit.HeaderText = "Edit";
            this.Edit.Name = "Edit";
            this.Edit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Edit.Text = "Edit...";
            this.Edit.Width = 40;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label10);
            this.panel8.Controls.Add(this.label11);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel8.Location = new System.Drawing.Point(3, 240);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(501, 39);
            this.panel8.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(3, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(354, 12);
            this.label10.TabIndex = 19;
            this.label10.Text = "Use % to specify a wildcard for a value. Ex: sys% means all objects starting with" +
                " \'sys\'";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(3, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(406, 12);
            this.label11.TabIndex = 18;
            this.label11.Text = "To specify multiple values, separate each value by a semi-column. Ex: sysobjects;" +
                "sysusers;xp_%";
            // 
            // tabPageEvents
            // 
            this.tabPageEvents.Controls.Add(this.checkBoxSuccessfulLogins);
            this.tabPageEvents.Controls.Add(this.checkBoxFailedLogins);
            this.tabPageEvents.Controls.Add(this.label6);
            this.tabPageEvents.Controls.Add(this.checkBoxSPStmtCompleted);
            this.tabPageEvents.Controls.Add(this.checkBoxSQLStmtCompleted);
            this.tabPageEvents.Controls.Add(this.checkBoxAuditChangePwdEvt);
            this.tabPageEvents.Controls.Add(this.checkBoxAddLogin);
            this.tabPageEvents.Controls.Add(this.checkBoxAuditObjectPermission);
            this.tabPageEvents.Controls.Add(this.checkBoxRPCCompleted);
            this.tabPageEvents.Controls.Add(this.checkBoxSQLBatchCompleted);
            this.tabPageEvents.Controls.Add(this.label4);
            this.tabPageEvents.Location = new System.Drawing.Point(4, 22);
            this.tabPageEvents.Name = "tabPageEvents";
            this.tabPageEvents.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEvents.Size = new System.Drawing.Size(507, 282);
            this.tabPageEvents.TabIndex = 4;
            this.tabPageEvents.Text = "Events";
            this.tabPageEvents.UseVisualStyleBackColor = true;
            // 
            // checkBoxSuccessfulLogins
            // 
            this.checkBoxSuccessfulLogins.AutoSize = true;
            this.checkBoxSuccessfulLogins.Location = new System.Drawing.Point(35, 62);
            this.checkBoxSuccessfulLogins.Name = "checkBoxSuccessfulLogins";
            this.checkBoxSuccessfulLogins.Size = new System.Drawing.Size(139, 17);
            this.checkBoxSuccessfulLogins.TabIndex = 0;
            this.checkBoxSuccessfulLogins.Text = "Audit Successful Logins";
            this.checkBoxSuccessfulLogins.UseVisualStyleBackColor = true;
            // 
            // checkBoxFailedLogins
            // 
            this.checkBoxFailedLogins.AutoSize = true;
            this.checkBoxFailedLogins.Location = new System.Drawing.Point(35, 80);
            this.checkBoxFailedLogins.Name = "checkBoxFailedLogins";
            this.checkBoxFailedLogins.Size = new System.Drawing.Size(115, 17);
            this.checkBoxFailedLogins.TabIndex = 1;
            this.checkBoxFailedLogins.Text = "Audit Failed Logins";
            this.checkBoxFailedLogins.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(33, 250);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(427, 12);
            this.label6.TabIndex = 20;
            this.label6.Text = "(*) These events may impact your overall database performance. Use when you suspe" +
                "ct illegal activity.";
            // 
            // checkBoxSPStmtCompleted
            // 
            this.checkBoxSPStmtCompleted.AutoSize = true;
            this.checkBoxSPStmtCompleted.Location = new System.Drawing.Point(35, 188);
            this.checkBoxSPStmtCompleted.Name = "checkBoxSPStmtCompleted";
            this.checkBoxSPStmtCompleted.Size = new System.Drawing.Size(380, 17);
            this.checkBoxSPStmtCompleted.TabIndex = 7;
            this.checkBoxSPStmtCompleted.Text = "Audit a completed T-SQL statement in a Stored Proc [SPStmtCompleted] (*)";
            this.checkBoxSPStmtCompleted.UseVisualStyleBackColor = true;
            // 
            // checkBoxSQLStmtCompleted
            // 
            this.checkBoxSQLStmtCompleted.AutoSize = true;
            this.checkBoxSQLStmtCompleted.Location = new System.Drawing.Point(35, 170);
            this.checkBoxSQLStmtCompleted.Name = "checkBoxSQLStmtCompleted";
            this.checkBoxSQLStmtCompleted.Size = new System.Drawing.Size(310, 17);
            this.checkBoxSQLStmtCompleted.TabIndex = 6;
            this.checkBoxSQLStmtCompleted.Text = "Audit a completed T-SQL Statement [SQLStmtCompleted] (*)";
            this.checkBoxSQLStmtCompleted.UseVisualStyleBackColor = true;
            // 
            // checkBoxAuditChangePwdEvt
            // 
            this.checkBoxAuditChangePwdEvt.AutoSize = true;
            this.checkBoxAuditChangePwdEvt.Location = new System.Drawing.Point(35, 116);
            this.checkBoxAuditChangePwdEvt.Name = "checkBoxAuditChangePwdEvt";
            this.checkBoxAuditChangePwdEvt.Size = new System.Drawing.Size(423, 17);
            this.checkBoxAuditChangePwdEvt.TabIndex = 3;
            this.checkBoxAuditChangePwdEvt.Text = "Audit password changes without storing the password [AuditChangePasswordEvent]";
            this.checkBoxAuditChangePwdEvt.UseVisualStyleBackColor = true;
            // 
            // checkBoxAddLogin
            // 
            this.checkBoxAddLogin.AutoSize = true;
            this.checkBoxAddLogin.Location = new System.Drawing.Point(35, 98);
            this.checkBoxAddLogin.Name = "checkBoxAddLogin";
            this.checkBoxAddLogin.Size = new System.Drawing.Size(282, 17);
            this.checkBoxAddLogin.TabIndex = 2;
            this.checkBoxAddLogin.Text = "Audit add and drop login events [AuditAddLoginEvent]";
            this.checkBoxAddLogin.UseVisualStyleBackColor = true;
            // 
            // checkBoxAuditObjectPermission
            // 
            this.checkBoxAuditObjectPermission.AutoSize = true;
            this.checkBoxAuditObjectPermission.Location = new System.Drawing.Point(35, 134);
            this.checkBoxAuditObjectPermission.Name = "checkBoxAuditObjectPermission";
            this.checkBoxAuditObjectPermission.Size = new System.Drawing.Size(401, 17);
            this.checkBoxAuditObjectPermission.TabIndex = 4;
            this.checkBoxAuditObjectPermission.Text = "Audit object access (Stored Proc, Table, View) [AuditObjectPermissionEvent] (*)";
            this.checkBoxAuditObjectPermission.UseVisualStyleBackColor = true;
            // 
            // checkBoxRPCCompleted
            // 
            this.checkBoxRPCCompleted.AutoSize = true;
            this.checkBoxRPCCompleted.Checked = true;
            this.checkBoxRPCCompleted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRPCCompleted.Location = new System.Drawing.Point(35, 206);
            this.checkBoxRPCCompleted.Name = "checkBoxRPCCompleted";
            this.checkBoxRPCCompleted.Size = new System.Drawing.Size(359, 17);
            this.checkBoxRPCCompleted.TabIndex = 8;
            this.checkBoxRPCCompleted.Text = "Audit a completed remote procedure call (stored proc) [RPCCompleted]";
            this.checkBoxRPCCompleted.UseVisualStyleBackColor = true;
            // 
            // checkBoxSQLBatchCompleted
            // 
            this.checkBoxSQLBatchCompleted.AutoSize = true;
            this.checkBoxSQLBatchCompleted.Checked = true;
            this.checkBoxSQLBatchCompleted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSQLBatchCompleted.Location = new System.Drawing.Point(35, 152);
            this.checkBoxSQLBatchCompleted.Name = "checkBoxSQLBatchCompleted";
            this.checkBoxSQLBatchCompleted.Size = new System.Drawing.Size(283, 17);
            this.checkBoxSQLBatchCompleted.TabIndex = 5;
            this.checkBoxSQLBatchCompleted.Text = "Audit a completed T-SQL batch [SQLBatchCompleted]";
            this.checkBoxSQLBatchCompleted.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(14, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(476, 28);
            this.label4.TabIndex = 12;
            this.label4.Text = "By default, Listeners include SQLBatchCompleted and RPCCompleted events. Select a" +
                "dditional events you would like to monitor:";
            // 
            // tabPageAdvOptions
            // 
            this.tabPageAdvOptions.Controls.Add(this.panelRegEx);
            this.tabPageAdvOptions.Controls.Add(this.comboBoxRegExOp);
            this.tabPageAdvOptions.Controls.Add(this.checkBoxRegExFilter);
            this.tabPageAdvOptions.Controls.Add(this.checkBoxExcludeMon);
            this.tabPageAdvOptions.Controls.Add(this.checkBoxExcludeLis);
            this.tabPageAdvOptions.Controls.Add(this.label7);
            this.tabPageAdvOptions.Controls.Add(this.checkBoxExcludeSys);
            this.tabPageAdvOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdvOptions.Name = "tabPageAdvOptions";
            this.tabPageAdvOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdvOptions.Size = new System.Drawing.Size(507, 282);
            this.tabPageAdvOptions.TabIndex = 5;
            this.tabPageAdvOptions.Text = "Advanced Options";
            this.tabPageAdvOptions.UseVisualStyleBackColor = true;
            // 
            // panelRegEx
            // 
            this.panelRegEx.Controls.Add(this.linkLabelFreeTextEdit);
            this.panelRegEx.Controls.Add(this.linkLabelAdd);
            this.panelRegEx.Controls.Add(this.listBoxRegEx);
            this.panelRegEx.Controls.Add(this.linkLabelDelete);
            this.panelRegEx.Controls.Add(this.linkLabelEdit);
            this.panelRegEx.Controls.Add(this.linkLabelClearAll);
            this.panelRegEx.Enabled = false;
            this.panelRegEx.Location = new System.Drawing.Point(48, 140);
            this.panelRegEx.Name = "panelRegEx";
            this.panelRegEx.Size = new System.Drawing.Size(453, 138);
            this.panelRegEx.TabIndex = 25;
            // 
            // linkLabelFreeTextEdit
            // 
            this.linkLabelFreeTextEdit.AutoSize = true;
            this.linkLabelFreeTextEdit.Location = new System.Drawing.Point(380, 7);
            this.linkLabelFreeTextEdit.Name = "linkLabelFreeTextEdit";
            this.linkLabelFreeTextEdit.Size = new System.Drawing.Size(65, 13);
            this.linkLabelFreeTextEdit.TabIndex = 4;
            this.linkLabelFreeTextEdit.TabStop = true;
            this.linkLabelFreeTextEdit.Text = "Quick Edit...";
            this.linkLabelFreeTextEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFreeTextEdit_LinkClicked);
            // 
            // linkLabelAdd
            // 
            this.linkLabelAdd.AutoSize = true;
            this.linkLabelAdd.Location = new System.Drawing.Point(4, 7);
            this.linkLabelAdd.Name = "linkLabelAdd";
            this.linkLabelAdd.Size = new System.Drawing.Size(70, 13);
            this.linkLabelAdd.TabIndex = 0;
            this.linkLabelAdd.TabStop = true;
            this.linkLabelAdd.Text = "Add RegEx...";
            this.linkLabelAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAdd_LinkClicked);
            // 
            // listBoxRegEx
            // 
            this.listBoxRegEx.FormattingEnabled = true;
            this.listBoxRegEx.Location = new System.Drawing.Point(7, 23);
            this.listBoxRegEx.Name = "listBoxRegEx";
            this.listBoxRegEx.Size = new System.Drawing.Size(435, 108);
            this.listBoxRegEx.TabIndex = 5;
            this.listBoxRegEx.DoubleClick += new System.EventHandler(this.checkedListBoxRegEx_DoubleClick);
            // 
            // linkLabelDelete
            // 
            this.linkLabelDelete.AutoSize = true;
            this.linkLabelDelete.Location = new System.Drawing.Point(172, 7);
            this.linkLabelDelete.Name = "linkLabelDelete";
            this.linkLabelDelete.Size = new System.Drawing.Size(118, 13);
            this.linkLabelDelete.TabIndex = 2;
            this.linkLabelDelete.TabStop = true;
            this.linkLabelDelete.Text = "Delete Selected RegEx";
            this.linkLabelDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDelete_LinkClicked);
            // 
            // linkLabelEdit
            // 
            this.linkLabelEdit.AutoSize = true;
            this.linkLabelEdit.Location = new System.Drawing.Point(91, 7);
            this.linkLabelEdit.Name = "linkLabelEdit";
            this.linkLabelEdit.Size = new System.Drawing.Size(69, 13);
            this.linkLabelEdit.TabIndex = 1;
            this.linkLabelEdit.TabStop = true;
            this.linkLabelEdit.Text = "Edit RegEx...";
            this.linkLabelEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEdit_LinkClicked);
            // 
            // linkLabelClearAll
            // 
            this.linkLabelClearAll.AutoSize = true;
            this.linkLabelClearAll.Location = new System.Drawing.Point(308, 7);
            this.linkLabelClearAll.Name = "linkLabelClearAll";
            this.linkLabelClearAll.Size = new System.Drawing.Size(52, 13);
            this.linkLabelClearAll.TabIndex = 3;
            this.linkLabelClearAll.TabStop = true;
            this.linkLabelClearAll.Text = "Delete All";
            this.linkLabelClearAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClearAll_LinkClicked);
            // 
            // comboBoxRegExOp
            // 
            this.comboBoxRegExOp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRegExOp.Enabled = false;
            this.comboBoxRegExOp.FormattingEnabled = true;
            this.comboBoxRegExOp.Items.AddRange(new object[] {
            "Include when a Match is found",
            "Exclude when a Match is found"});
            this.comboBoxRegExOp.Location = new System.Drawing.Point(266, 119);
            this.comboBoxRegExOp.Name = "comboBoxRegExOp";
            this.comboBoxRegExOp.Size = new System.Drawing.Size(224, 21);
            this.comboBoxRegExOp.TabIndex = 6;
            // 
            // checkBoxRegExFilter
            // 
            this.checkBoxRegExFilter.AutoSize = true;
            this.checkBoxRegExFilter.Location = new System.Drawing.Point(35, 121);
            this.checkBoxRegExFilter.Name = "checkBoxRegExFilter";
            this.checkBoxRegExFilter.Size = new System.Drawing.Size(181, 17);
            this.checkBoxRegExFilter.TabIndex = 5;
            this.checkBoxRegExFilter.Text = "Filter using Regular Expressions: ";
            this.checkBoxRegExFilter.UseVisualStyleBackColor = true;
            this.checkBoxRegExFilter.CheckedChanged += new System.EventHandler(this.checkBoxRegExFilter_CheckedChanged);
            // 
            // checkBoxExcludeMon
            // 
            this.checkBoxExcludeMon.AutoSize = true;
            this.checkBoxExcludeMon.Checked = true;
            this.checkBoxExcludeMon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxExcludeMon.Location = new System.Drawing.Point(35, 79);
            this.checkBoxExcludeMon.Name = "checkBoxExcludeMon";
            this.checkBoxExcludeMon.Size = new System.Drawing.Size(154, 17);
            this.checkBoxExcludeMon.TabIndex = 4;
            this.checkBoxExcludeMon.Text = "Exclude Alravio Audit Events";
            this.checkBoxExcludeMon.UseVisualStyleBackColor = true;
            // 
            // checkBoxExcludeLis
            // 
            this.checkBoxExcludeLis.AutoSize = true;
            this.checkBoxExcludeLis.Checked = true;
            this.checkBoxExcludeLis.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxExcludeLis.Location = new System.Drawing.Point(35, 65);
            this.checkBoxExcludeLis.Name = "checkBoxExcludeLis";
            this.checkBoxExcludeLis.Size = new System.Drawing.Size(167, 17);
            this.checkBoxExcludeLis.TabIndex = 3;
            this.checkBoxExcludeLis.Text = "Exclude Alravio Listener Events";
            this.checkBoxExcludeLis.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(14, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(476, 28);
            this.label7.TabIndex = 13;
            this.label7.Text = "The following options control the amount of information logged. ";
            // 
            // checkBoxExcludeSys
            // 
            this.checkBoxExcludeSys.AutoSize = true;
            this.checkBoxExcludeSys.Checked = true;
            this.checkBoxExcludeSys.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxExcludeSys.Location = new System.Drawing.Point(35, 51);
            this.checkBoxExcludeSys.Name = "checkBoxExcludeSys";
            this.checkBoxExcludeSys.Size = new System.Drawing.Size(137, 17);
            this.checkBoxExcludeSys.TabIndex = 2;
            this.checkBoxExcludeSys.Text = "Exclude System Events";
            this.checkBoxExcludeSys.UseVisualStyleBackColor = true;
            // 
            // tabPageAlerts
            // 
            this.tabPageAlerts.Controls.Add(this.panel9);
            this.tabPageAlerts.Controls.Add(this.checkBoxCallExtern);
            this.tabPageAlerts.Controls.Add(this.panelSMTP);
            this.tabPageAlerts.Controls.Add(this.panelSyslog);
            this.tabPageAlerts.Controls.Add(this.checkBoxSyslog);
            this.tabPageAlerts.Controls.Add(this.label12);
            this.tabPageAlerts.Controls.Add(this.checkBoxSMTPAlerts);
            this.tabPageAlerts.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlerts.Name = "tabPageAlerts";
            this.tabPageAlerts.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAlerts.Size = new System.Drawing.Size(507, 282);
            this.tabPageAlerts.TabIndex = 6;
            this.tabPageAlerts.Text = "Alerts";
            this.tabPageAlerts.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.buttonAssemblyPick);
            this.panel9.Controls.Add(this.textBoxAssembly);
            this.panel9.Controls.Add(this.label16);
            this.panel9.Location = new System.Drawing.Point(32, 237);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(447, 39);
            this.panel9.TabIndex = 5;
            // 
            // buttonAssemblyPick
            // 
            this.buttonAssemblyPick.Location = new System.Drawing.Point(404, 9);
            this.buttonAssemblyPick.Name = "buttonAssemblyPick";
            this.buttonAssemblyPick.Size = new System.Drawing.Size(34, 23);
            this.buttonAssemblyPick.TabIndex = 1;
            this.buttonAssemblyPick.Text = "...";
            this.buttonAssemblyPick.UseVisualStyleBackColor = true;
            this.buttonAssemblyPick.Click += new System.EventHandler(this.buttonAssemblyPick_Click);
            // 
            // textBoxAssembly
            // 
            this.textBoxAssembly.Location = new System.Drawing.Point(117, 11);
            this.textBoxAssembly.MaxLength = 50;
            this.textBoxAssembly.Name = "textBoxAssembly";
            this.textBoxAssembly.Size = new System.Drawing.Size(287, 20);
            this.textBoxAssembly.TabIndex = 0;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(22, 14);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(85, 13);
            this.label16.TabIndex = 31;
            this.label16.Text = "Assembly Name:";
            // 
            // checkBoxCallExtern
            // 
            this.checkBoxCallExtern.AutoSize = true;
            this.checkBoxCallExtern.Location = new System.Drawing.Point(32, 216);
            this.checkBoxCallExtern.Name = "checkBoxCallExtern";
            this.checkBoxCallExtern.Size = new System.Drawing.Size(367, 17);
            this.checkBoxCallExtern.TabIndex = 4;
            this.checkBoxCallExtern.Text = "Call .NET Assembly (must be in Alravio directory and implement IAuditAlert)";
            this.checkBoxCallExtern.UseVisualStyleBackColor = true;
            this.checkBoxCallExtern.CheckedChanged += new System.EventHandler(this.checkBoxCallExtern_CheckedChanged);
            // 
            // panelSMTP
            // 
            this.panelSMTP.Controls.Add(this.textBoxSMTPSubject);
            this.panelSMTP.Controls.Add(this.checkBoxHighImportance);
            this.panelSMTP.Controls.Add(this.checkBoxSubjectLine);
            this.panelSMTP.Enabled = false;
            this.panelSMTP.Location = new System.Drawing.Point(32, 74);
            this.panelSMTP.Name = "panelSMTP";
            this.panelSMTP.Size = new System.Drawing.Size(447, 50);
            this.panelSMTP.TabIndex = 1;
            // 
            // textBoxSMTPSubject
            // 
            this.textBoxSMTPSubject.Enabled = false;
            this.textBoxSMTPSubject.Location = new System.Drawing.Point(151, 26);
            this.textBoxSMTPSubject.MaxLength = 50;
            this.textBoxSMTPSubject.Name = "textBoxSMTPSubject";
            this.textBoxSMTPSubject.Size = new System.Drawing.Size(282, 20);
            this.textBoxSMTPSubject.TabIndex = 2;
            // 
            // checkBoxHighImportance
            // 
            this.checkBoxHighImportance.AutoSize = true;
            this.checkBoxHighImportance.Location = new System.Drawing.Point(23, 5);
            this.checkBoxHighImportance.Name = "checkBoxHighImportance";
            this.checkBoxHighImportance.Size = new System.Drawing.Size(145, 17);
            this.checkBoxHighImportance.TabIndex = 0;
            this.checkBoxHighImportance.Text = "Mark as High Importance";
            this.checkBoxHighImportance.UseVisualStyleBackColor = true;
            // 
            // checkBoxSubjectLine
            // 
            this.checkBoxSubjectLine.AutoSize = true;
            this.checkBoxSubjectLine.Location = new System.Drawing.Point(23, 28);
            this.checkBoxSubjectLine.Name = "checkBoxSubjectLine";
            this.checkBoxSubjectLine.Size = new System.Drawing.Size(122, 17);
            this.checkBoxSubjectLine.TabIndex = 1;
            this.checkBoxSubjectLine.Text = "Add to Subject Line:";
            this.checkBoxSubjectLine.UseVisualStyleBackColor = true;
            this.checkBoxSubjectLine.CheckedChanged += new System.EventHandler(this.checkBoxSubjectLine_CheckedChanged);
            // 
            // panelSyslog
            // 
            this.panelSyslog.Controls.Add(this.textBoxCustom);
            this.panelSyslog.Controls.Add(this.label8);
            this.panelSyslog.Controls.Add(this.comboBoxSeverity);
            this.panelSyslog.Controls.Add(this.label9);
            this.panelSyslog.Controls.Add(this.comboBoxFacility);
            this.panelSyslog.Controls.Add(this.label15);
            this.panelSyslog.Enabled = false;
            this.panelSyslog.Location = new System.Drawing.Point(32, 149);
            this.panelSyslog.Name = "panelSyslog";
            this.panelSyslog.Size = new System.Drawing.Size(447, 61);
            this.panelSyslog.TabIndex = 3;
            // 
            // textBoxCustom
            // 
            this.textBoxCustom.Location = new System.Drawing.Point(117, 35);
            this.textBoxCustom.MaxLength = 50;
            this.textBoxCustom.Name = "textBoxCustom";
            this.textBoxCustom.Size = new System.Drawing.Size(316, 20);
            this.textBoxCustom.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(20, 8);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Facility:";
            // 
            // comboBoxSeverity
            // 
            this.comboBoxSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeverity.FormattingEnabled = true;
            this.comboBoxSeverity.Items.AddRange(new object[] {
            "0 - Emergency",
            "1 - Alert",
            "2 - Critical",
            "3 - Error",
            "4 - Warning",
            "5 - Notice",
            "6 - Informational",
            "7 - Debug"});
            this.comboBoxSeverity.Location = new System.Drawing.Point(320, 5);
            this.comboBoxSeverity.Name = "comboBoxSeverity";
            this.comboBoxSeverity.Size = new System.Drawing.Size(113, 21);
            this.comboBoxSeverity.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(266, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 13);
            this.label9.TabIndex = 29;
            this.label9.Text = "Severity:";
            // 
            // comboBoxFacility
            // 
            this.comboBoxFacility.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFacility.FormattingEnabled = true;
            this.comboBoxFacility.Items.AddRange(new object[] {
            "1 - User-Level",
            "4 - Security",
            "10 - Security",
            "13 - Log Audit",
            "14 - Log Alert",
            "16 - Local 10",
            "17 - Local 11",
            "18 - Local 12",
            "19 - Local 13",
            "20 - Local 14",
            "21 - Local 15",
            "22 - Local 16",
            "23 - Local 17"});
            this.comboBoxFacility.Location = new System.Drawing.Point(117, 5);
            this.comboBoxFacility.Name = "comboBoxFacility";
            this.comboBoxFacility.Size = new System.Drawing.Size(113, 21);
            this.comboBoxFacility.TabIndex = 0;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(20, 38);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(91, 13);
            this.label15.TabIndex = 30;
            this.label15.Text = "Custom Message:";
            // 
            // checkBoxSyslog
            // 
            this.checkBoxSyslog.AutoSize = true;
            this.checkBoxSyslog.Enabled = false;
            this.checkBoxSyslog.Location = new System.Drawing.Point(32, 130);
            this.checkBoxSyslog.Name = "checkBoxSyslog";
            this.checkBoxSyslog.Size = new System.Drawing.Size(110, 17);
            this.checkBoxSyslog.TabIndex = 2;
            this.checkBoxSyslog.Text = "Forward to Syslog";
            this.checkBoxSyslog.UseVisualStyleBackColor = true;
            this.checkBoxSyslog.CheckedChanged += new System.EventHandler(this.checkBoxSyslog_CheckedChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(14, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(476, 28);
            this.label12.TabIndex = 14;
            this.label12.Text = "Use the following options to send alerts when the listener captures an event.";
            // 
            // checkBoxSMTPAlerts
            // 
            this.checkBoxSMTPAlerts.AutoSize = true;
            this.checkBoxSMTPAlerts.Enabled = false;
            this.checkBoxSMTPAlerts.Location = new System.Drawing.Point(32, 53);
            this.checkBoxSMTPAlerts.Name = "checkBoxSMTPAlerts";
            this.checkBoxSMTPAlerts.Size = new System.Drawing.Size(113, 17);
            this.checkBoxSMTPAlerts.TabIndex = 0;
            this.checkBoxSMTPAlerts.Text = "Send SMTP Alerts";
            this.checkBoxSMTPAlerts.UseVisualStyleBackColor = true;
            this.checkBoxSMTPAlerts.CheckedChanged += new System.EventHandler(this.checkBoxSMTPAlerts_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(14, 342);
            this.panel1.TabIndex = 7;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 358);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(543, 14);
            this.panel5.TabIndex = 9;
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(529, 16);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(14, 342);
            this.panel6.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBoxStart);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.buttonOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(14, 336);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(515, 22);
            this.panel2.TabIndex = 8;
            // 
            // checkBoxStart
            // 
            this.checkBoxStart.AutoSize = true;
            this.checkBoxStart.Location = new System.Drawing.Point(3, 0);
            this.checkBoxStart.Name = "checkBoxStart";
            this.checkBoxStart.Size = new System.Drawing.Size(169, 17);
            this.checkBoxStart.TabIndex = 10;
            this.checkBoxStart.Text = "Activate and Start the Listener";
            this.checkBoxStart.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(424, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(16, 22);
            this.panel4.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(543, 16);
            this.panel3.TabIndex = 9;
            // 
            // panel7
            // 
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(14, 324);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(515, 12);
            this.panel7.TabIndex = 11;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FormConfigure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(543, 372);
            this.Controls.Add(this.tabControlListener);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel5);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormConfigure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "1003";
            this.Text = "Configure Listener";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormConfigure_HelpRequested);
            this.Load += new System.EventHandler(this.FormConfigure_Load);
            this.tabControlListener.ResumeLayout(false);
            this.tabPageListener.ResumeLayout(false);
            this.tabPageListener.PerformLayout();
            this.tabPageAdvFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.tabPageEvents.ResumeLayout(false);
            this.tabPageEvents.PerformLayout();
            this.tabPageAdvOptions.ResumeLayout(false);
            this.tabPageAdvOptions.PerformLayout();
            this.panelRegEx.ResumeLayout(false);
            this.panelRegEx.PerformLayout();
            this.tabPageAlerts.ResumeLayout(false);
            this.tabPageAlerts.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panelSMTP.ResumeLayout(false);
            this.panelSMTP.PerformLayout();
            this.panelSyslog.ResumeLayout(false);
            this.panelSyslog.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
        #endregion

    }
}
