using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Timers;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Win32;
using Alravio.Debug;
using Alravio.Configuration;
using Alravio.Listener;

namespace Alravio.UI
{
	/// <summary>
	/// Displays the requested database activity in a Windows Forms ListView
	/// </summary>
	public class MonitorListView : System.Windows.Forms.ListView
	{
        #region Constants

        /// <summary>
        /// The success flag is written last into the 11-slot row array, at slot 10. Slots 0 to 9
        /// line up with the ten column headers, and this slot is never shown as a column.
        /// </summary>
        private const int SUCCESS_INDEX = 10;

        private const string ERR_U2001 = "U2001 - ERROR - Error while loading screen: ";
        private const string ERR_U2002 = "U2002 - ERROR - Error while processing new records: ";
        private const string ERR_U2003 = "U2003 - ERROR - Error while requesting item for display: ";
        private const string ERR_U2004 = "U2004 - ERROR - Error while initializing screen: ";
        private const string ERR_U2005 = "U2005 - ERROR - Error while opening database connection: ";
        private const string ERR_U2006 = "U2006 - ERROR - Error while requesting selected rownumber: ";
        private const string ERR_U2007 = "U2007 - ERROR - Error while retrieving detailed textdata: ";

        #endregion

        #region Private Declarations

        /// <summary>
        /// Dynamic SQL used to retrieve data to be displayed by the list control. 
        /// A SqlDataAdapter is used to fill a table in order to populate the ListView.
        /// </summary>
        private const string SQL_GETDATA = "SELECT rownumber, eventclass, starttime, endtime," +
            " textdata = cast(textdata as varchar(100)), dbusername, loginname, hostname, " +
            "objectname, " +
            " applicationname, SQLXPertSQLServerName, SQLXPertSQLServerVersion, " +
            "SQLXPertEventDateTime, success FROM ";

        /// <summary>
        /// Dynamic SQL used to retrieve a single row for the requested RowNumber.
        /// </summary>
        private const string SQL_GETTEXTDATA = "SELECT textdata = ISNULL(textdata, '') FROM ";

        /// <summary>
        /// Dynamic SQL used to retrieve the maximum row number currently stored in the repository.
        /// </summary>
        private const string SQL_GETMAXCOUNT = "SELECT ISNULL(MAX(RowNumber), 0) FROM ";

        /// <summary>
        /// Dynamic SQL text to be included if the SQLXPert Data Watch Service is activated for the current day
        /// </summary>
        private const string SQL_TODAYONLY = 
            " datepart(yy, getdate()) = datepart(yy, SQLXPertEventDateTime )\tand " +
            "datepart(mm, getdate()) = datepart(mm, SQLXPertEventDateTime ) and " +
            "datepart(dd, getdate()) = datepart(dd, SQLXPertEventDateTime ) ";

        /// <summary>
        /// SQL for Filtering the captured data
        /// </summary>
        private const string SQL_DATAFILTER =
            " isnull(ApplicationName, '') like '##app##' AND " +
            "isnull(HostName, '') like '##host##' AND " +
            "isnull(loginName, '') like '##login##' AND " +
            "isnull(objectName, '') like '##object##' AND " +
            "isnull(textdata, '') like '##text##' AND " +
            "SQLXPertSQLServerName like '##sqlserver##' AND " +
            "EventClass = ##event## ";

        private string SQL_TABLE = ""; // full name of table to use
        
        /// <summary>
        /// Both bounds default to the construction time until the filter properties set them.
        /// </summary>
        private DateTime _start = DateTime.Now;
        private DateTime _end = DateTime.Now;
        private bool _isToday = true;
        private string _app = "";
        private string _host = "";
        private string _user = "";
        private string _object = "";
        private string _text = "";
        private string _sqlServer = "";
        /// <summary>
        /// -1 means no event-class filter.
        /// </summary>
        private int _event = -1;

        /// <summary>
        /// Read once when the control is constructed. Changing Storage.RefreshRate later does not
        /// affect a control that already exists.
        /// </summary>
        private double _duration = Storage.RefreshRate; // interval between polls
                                                                                     	
        private object alock = new object(); // used for critical region
        private System.Timers.Timer _timer = null;
        private ImageList _imageList = null; // next event image list
        private bool _isFiltered = false;

        private List<LineItem> fileFull = new List<LineItem>(); // Full data source
        private List<LineItem> fileFiltered = new List<LineItem>(); // Filtered data source
        #endregion
        private System.Data.SqlClient.SqlConnection _conn = null;
		/// <summary>
		/// Highest RowNumber seen so far. Load resets it to 0 so that the first poll reads the
		/// whole day.
		/// </summary>
		private int _lastID = 0;
		public MonitorListView()
		{
			InitializeComponent();

			Initialize();
		}

		public int LastID 
		{ 
			get { return _lastID; }
		}

        public void Load(string connectionString, string database, string table, 
            ImageList imageList)
        {
            // alock is shared by the timer thread, the full-text fetch and StopProcessing, so the
            // single connection never runs two commands at once.
            lock(alock)
            {
                _imageList = imageList; 
                SmallImageList = _imageList;
                ClearItems();

                // The two dots give a database..table name on the default schema. The NOLOCK hint
                // is carried into every query built from SQL_TABLE, so all reads are made without
                // shared locks.
                SQL_TABLE = " " + database + ".." + table + " (NOLOCK) ";

			    _conn = new System.Data.SqlClient.SqlConnection(connectionString);
                _lastID = 0;

			    // System.Timers.Timer takes milliseconds. With this control as its synchronizing
			    // object, Elapsed runs on the control's thread, which alone touches the lists.
			    _timer = new System.Timers.Timer(_duration);
                _timer.SynchronizingObject = this;
                _timer.Elapsed+=new ElapsedEventHandler(_timer_Elapsed);
                _timer.Enabled = true;
            }
		} // Load
        #region Filters

        public DateTime FromDate
        {
            get { return _start; }
            set { _start = value; }
        } // FromDate

        public DateTime ToDate 
        {
            get { return _end; }
            set { _end = value; }
        } // ToDate

        public bool IsToday
        {
            get { return _isToday; }
            set { _isToday = value; }
        } // IsToday

        public string FilterApp
        {
            get { return _app; }
            set { _app = value; }

        } // FilterApp

        public string FilterHost 
        {
            get { return _host; }
            set { _host = value; }

        } // FilterHost

        public string FilterObject 
        {
            get { return _object; }
            set { _object = value; }

        } // FilterObject

        public string FilterText 
        {
            get { return _text; }
            set { _text = value; }

        } // FilterText


        public string FilterUser 
        {
            get { return _user; }
            set { _user = value; }

        } // FilterUser

        public string FilterSQLServer
        {
            get { return _sqlServer; }
            set { _sqlServer = value; }

        } // FilterSQLServer

        public int FilterEvent 
        {
            get { return _event; }
            set { _event = value; }

        } // FilterEvent
        #endregion Filters

        #region Private Methods
        /// <summary>
        /// Get new events from repository
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock(alock)
            {
                // The timer stays off while a poll runs, so elapsed events never overlap. It is
                // switched back on only in today mode, so a date-range load runs a single query.
                _timer.Enabled = false;
                try 
                {
                    // make sure connection opened
                    if (!OpenConnection()) return;

                    SqlCommand comm = new SqlCommand();

                    // build SQL statement
			        string SQL_FULL = SQL_GETDATA + SQL_TABLE;

                    // filter for today only
                    if (IsToday) SQL_FULL += " WHERE [SQLXPertEventDateTime] >= @from AND RowNumber > " + _lastID;

                    else SQL_FULL += " WHERE [SQLXPertEventDateTime] BETWEEN @from AND @to";
                    // The dates go as parameters, so the server reads them whatever the culture.
                    comm.Parameters.AddWithValue("@from", IsToday ? DateTime.Today : FromDate);
                    comm.Parameters.AddWithValue("@to", ToDate);

                    // add event filters
                    if (FilterApp + FilterHost + FilterObject + FilterSQLServer
                        + FilterText + FilterUser != "" || FilterEvent > 0)
                    {
                        SQL_FULL += " AND " + SQL_DATAFILTER;

                        // add filters as parameters
                        SQL_FULL = SQL_FULL.Replace("'##app##'", "@app");
                        // An empty filter becomes "%", which matches any value, including the ''
                        // produced by isnull. Filter values are LIKE patterns, so wildcards
                        // supplied by the caller take effect.
                        comm.Parameters.AddWithValue("@app", FilterApp.Length == 0 ? "%" : FilterApp);
                        SQL_FULL = SQL_FULL.Replace("'##host##'", "@host");
                        comm.Parameters.AddWithValue("@host", FilterHost.Length == 0 ? "%" : FilterHost);
                        SQL_FULL = SQL_FULL.Replace("'##object##'", "@object");
                        comm.Parameters.AddWithValue("@object", FilterObject.Length == 0 ? "%" : FilterObject);
                        // SQLXPertSQLServerName has no isnull wrapper. Once the filter block is
                        // active, rows where it is NULL fail the LIKE even with "%".
                        SQL_FULL = SQL_FULL.Replace("'##sqlserver##'", "@sqlserver");
                        comm.Parameters.AddWithValue("@sqlserver", FilterSQLServer.Length == 0 ? "%" : FilterSQLServer);
                        SQL_FULL = SQL_FULL.Replace("'##text##'", "@text");
                        comm.Parameters.AddWithValue("@text", FilterText.Length == 0 ? "%" : FilterText);
                        SQL_FULL = SQL_FULL.Replace("'##login##'", "@login");
                        comm.Parameters.AddWithValue("@login", FilterUser.Length == 0 ? "%" : FilterUser);
                        // With -1 the clause becomes "EventClass = EventClass", which matches
                        // every row whose EventClass is not NULL. Any other value is inlined as a
                        // number.
                        SQL_FULL = SQL_FULL.Replace("##event##", FilterEvent == -1 ? "EventClass" : FilterEvent.ToString());

                    } // filter

                    // add sorting
                    SQL_FULL += " ORDER BY [SQLXPertEventDateTime] Asc ";

                    // setup adapter
                    comm.CommandText = SQL_FULL;
                    comm.Connection = _conn;
                    SqlDataAdapter da = new SqlDataAdapter(comm);
                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);

                    // Snapshot taken before the loop. The list size is reset only if a higher
                    // RowNumber was read.
                    int currentID = _lastID;

                    // inspect inserts
                    foreach(DataRow r in dataTable.Rows)
                    {
                        // get the rownumber, keeping the highest seen
                        _lastID = Math.Max(_lastID, (int) r["RowNumber"]);

                        // process remaining fields for get
                        string[] data = {"", "", "", "", "", "", "","", "", "", ""};
                        // For a value not defined in EventClass, Enum.GetName returns null, and
                        // the first column then shows as empty.
                        string eventName = System.Enum.GetName(typeof(EventClass),
                            (int) r["eventclass"]);
                        int i = -1;
                        // textdata is cast to varchar(100) in SQL_GETDATA, so this holds at most
                        // 100 characters. The full text is fetched separately on double-click.
                        string text = r["textdata"] == DBNull.Value ? "" : (string) r["textdata"];
                        text = text.Replace('\n', ' ');   // remove new-line
                        text = text.Replace('\r', ' ');   // remove carriage return
                        // Tab is the column separator inside the display string, so tabs in the
                        // text must go. Line breaks are removed to keep the row on one line.
                        text = text.Replace('\t', ' ');  // remove tabs

                        data[++i] = eventName;

                        // since paramcount may have changed in middle of this stmt, 
                        // need to trap conversion error and just set to empty string
                        DateTime startTime = DateTime.Now;
                        // If starttime cannot be cast to DateTime, the failure is traced and the
                        // column shows the poll time instead.
                        try
                        {
                            if (r["starttime"] != null) 
                                startTime = (DateTime) r["starttime"];
                        }
						catch(Exception ex)
						{
							Log.Trace(ex.Message);
						}

                        DateTime endTime = DateTime.Now;
                        bool isEndTime = false;
                        try
                        {
                            object endTimeValue = r["endtime"];
                            if (endTimeValue != null && endTimeValue != DBNull.Value)
                            {
                                isEndTime = true;
                                endTime = (DateTime) r["endtime"];
                            }
                        }
						catch(Exception ex)
						{
							Log.Trace(ex.Message);
						}

                        data[++i] =  r["starttime"] == null ? "" : startTime.ToString();
                        // When endtime is null the index still advances, so its slot stays "" and
                        // every later field keeps its column position.
                        if (isEndTime) data[++i] = r["endtime"] == null ? "" :endTime.ToString(); else i++;
                        data[++i] = text;
                        data[++i] = r["dbusername"] == DBNull.Value ? "" : (string) r["dbusername"];
                        data[++i] = r["loginname"] == DBNull.Value ? "" : (string) r["loginname"];
                        data[++i] = r["hostname"] == DBNull.Value ? "" : (string) r["hostname"];
                        data[++i] = r["objectname"] == DBNull.Value ? "" : (string) r["objectname"];
                        data[++i] = r["applicationname"] == DBNull.Value ? "" : (string) r["applicationname"];
                        data[++i] = r["sqlxpertsqlservername"] == DBNull.Value ? "" : 	(string) r["sqlxpertsqlservername"];
                        // A NULL success value is treated as "1", so no failure image is shown for
                        // that row.
                        data[++i] = r["success"] == DBNull.Value ? "1" : ((int) r["success"]).ToString();

                        string displayText = "";
                        foreach(string s in data)
                        {
                            // Every field, including the last, is followed by a tab. The 11 fields
                            // therefore split into 12 pieces, and the trailing empty piece is
                            // added as one more subitem.
                            displayText += s + '\t';
                        } // foreach

                        // insert new line item at top of list
                        LineItem item;
                        item.display = displayText;
                        item.index = (int) r["rownumber"];

                        // Rows arrive in ascending event time. Inserting each one at the front
                        // leaves the newest event at the top of the list.
                        fileFull.Insert(0, item); // insert to front
                    } // foreach


                    // only refresh if new data
                    if (_lastID > currentID) SetCount();
                } 
                catch (System.Exception ex)
                {
                    Log.LogError(ERR_U2002 + ex.Message);
                }
                finally
                {
				    // continue to wait for activity, also after a failed open
                    if(IsToday) _timer.Enabled = true;
                }
            } // lock
        } // _timer_Elapsed
          #endregion

		#region Form Designer code
		/// <summary>
		/// Initializes columnheaders with friendly names for the user to review
		/// </summary>
        private void Initialize()
        {
            // setup the listbox with the Enumerations, to be used by the screen
			VirtualMode = true;
            // Virtual mode creates no items up front. Rows are produced only by
            // RetrieveVirtualItem for indexes below VirtualListSize.
            FullRowSelect = true;
            View = View.Details;

            try
            {
                this.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.MonitorListView_RetrieveVirtualItem);
                this.DoubleClick += new EventHandler(this.MonitorListView_DoubleClick);

                // setup images
                SmallImageList = _imageList;

                // setup columns
                Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader(),
                                                                              new System.Windows.Forms.ColumnHeader()});
                // The header order must match the order of the slots filled in _timer_Elapsed.
                int i = -1;
                Columns[++i].Text = "Event Class";
                Columns[i].Width  = 110;
                Columns[++i].Text = "Start Time";
                Columns[i].Width  = 130;
                Columns[++i].Text = "End Time";
                Columns[i].Width  = 130;
                Columns[++i].Text = "Text Data";
                Columns[i].Width = 150;
                Columns[++i].Text = "DB User Name";
                Columns[i].Width = 100;
                Columns[++i].Text = "Login Name";
                Columns[i].Width = 120;
                Columns[++i].Text = "Host Name";
                Columns[i].Width = 120;
                Columns[++i].Text = "Object Name";
                Columns[i].Width = 150;
                Columns[++i].Text = "Application Name";
                Columns[i].Width = 150;
                Columns[++i].Text = "Database Server";
                Columns[i].Width = 150;

                View = View.Details;
                Dock = System.Windows.Forms.DockStyle.Fill;
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                FullRowSelect = true;
                HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
                Location = new System.Drawing.Point(0, 49);
                MultiSelect = false;
                Name = "listViewSecurity";
                Size = new System.Drawing.Size(448, 241);
                TabIndex = 1;
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

                // calculate list size
                SetCount();
            }
            catch(Exception e)
            {
                Alravio.Debug.Log.LogError(ERR_U2004 + e.Message);
            }
		} // Initialize
		#endregion

        #region Process Mouse and Grid Event
        #region Mouse Events
        protected void MonitorListView_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                // display full text data for event selected (via double-click)
                DisplayFullTextData();
            }
            catch (System.Exception ex)
            {
                Log.Trace(ex.Message);
            }
        } // MonitorListView_DoubleClick
        #endregion
        #region Grid Events
        /// <summary>
        /// Process request from calling program to retrieve data for the virtual listbox
        /// </summary>
        protected void MonitorListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // If GetLine fails it returns "", which splits into a single piece. Reading slot 10
            // then throws, and the catch leaves the row blank.
            string rowText = GetLine(e.ItemIndex);

            ListViewItem lvi = new ListViewItem();

            try
            {
                // split the line into columns, leaving out the success indicator
                string[] lineItems = rowText.Split('\t');
                for(int i=0; i< lineItems.GetLength(0); i++)
                {
                    if (i == SUCCESS_INDEX)
                    {
                        // success indicator is not displayed as a column
                        continue;
                    }

                    string item = lineItems[i].ToString();

                    if (i == 0) lvi.Text = item;
                    else lvi.SubItems.Add(item);
                } // for

                // show image on bad
                if (lineItems[SUCCESS_INDEX] == "0" && _imageList != null) 
                    lvi.ImageIndex = 1;
            }
            catch
            {
                lvi.Text = "";
            }
			finally
			{
			}

            e.Item = lvi;
        } // MonitorListView_RetrieveVirtualItem
        #endregion
        #endregion

		#region Public Methods
		/// <summary>
		/// Forces refresh of control data.
		/// </summary>
		public void Refresh2()
		{
			SetCount();
		} // Refresh2

		/// <summary>
		/// Sets the virtual list size from the current data source
		/// </summary>
		private void SetCount()
        {
			if (_isFiltered) VirtualListSize = fileFiltered.Count;
			else VirtualListSize = fileFull.Count;
		} // SetCount

		/// <summary>
		/// Retrieves type of lineItem requested from backing store.
		/// </summary>
		/// <param name="index">int line number of page requested</param>
		/// <returns>Returns a paged version of displayable data for control</returns>
		private string GetLine(int index)
        {
			string rowText;

			try
			{
				// The index is a position in whichever list is active. Only the filtered flag
				// decides which list that is.
				rowText = (_isFiltered ? fileFiltered : fileFull)[index].display;
			}
			catch(Exception e)
			{
                Alravio.Debug.Log.LogError(ERR_U2003 + e.Message);
				System.Diagnostics.Debug.WriteLine("Error: " + e.Message);
				return (String.Empty);
			}

			return (rowText);
		} // GetLine

        private int GetSelectedRowNumber()
        {
            int ret = 0;
            try
            {
                if (SelectedIndices.Count > 0)
                {
                    // convert to actual
                    int selectedIndex = SelectedIndices[0];
                    // Maps the list position to the repository RowNumber. The value stays 0 when
                    // nothing is selected, and callers treat 0 as no row.
                    ret = (_isFiltered ? fileFiltered : fileFull)[selectedIndex].index;
                }
            }
            catch(System.Exception ex)
            {
                Alravio.Debug.Log.LogError(ERR_U2006 + ex.Message);
                System.Diagnostics.Debug.WriteLine("Error: " + ex.Message);
            }

            return ret;
        } // GetSelectedRowNumber

        public string GetSelectedFullTextData()
        {
            string ret = "";
            SqlDataReader reader = null;

            try
            {
                lock (alock)
                {
                    // make sure connection opened
                    if (!OpenConnection()) return "";

                    SqlCommand comm = new SqlCommand();

                    // get data from table
                    string SQL_TEXTDATA = SQL_GETTEXTDATA + SQL_TABLE;
                    int RowNumber = GetSelectedRowNumber();
                    if (RowNumber > 0)
                    {
                        // RowNumber is an int at this point, so only digits are concatenated into
                        // the SQL.
                        SQL_TEXTDATA += " WHERE [RowNumber] = " + RowNumber;

                        comm.CommandText = SQL_TEXTDATA;
                        comm.CommandType = CommandType.Text;
                        comm.Connection = _conn;
                        reader = comm.ExecuteReader();

                        // read identifier
                        if (reader.Read())
                        {
                            // store full textdata
                            ret = reader["textdata"] == DBNull.Value ? "" : (string)reader["textdata"];
                        } // if

                        // The reader is closed inside the lock. Without MARS, an open reader
                        // blocks any other command on this connection.
                        reader.Close();
                    } // rownumber > 0
                } // lock
            }
            catch(System.Exception ex)
            {
                // The reader is null if the failure happened before ExecuteReader was called.
                if (reader != null && !reader.IsClosed) reader.Close();
                Alravio.Debug.Log.LogError(ERR_U2007 + ex.Message);
            }

            return ret;

        } // GetSelectedFullTextData


		/// <summary>
		/// Returns true if the displayed items are filtered
		/// </summary>
		public bool IsFiltered { get { return _isFiltered; }}
		
		/// <summary>
		/// Removes any displayable items in the ListView control
		/// </summary>
		private void ClearItems()
        {
			// A new list replaces the old one. The filtered list and the filtered flag are left as
			// they are.
			fileFull = new List<LineItem>();
			VirtualListSize = 0;
			SetCount();
		} // ClearItems

		/// <summary>
		/// Removes filtering in place on the log
		/// </summary>
		public void RemoveFilter()
        {
			_isFiltered=false;
			// Showing the full list again only needs the virtual size reset.
			VirtualListSize = fileFull.Count;
		} // RemoveFilter

		/// <summary>
		/// Stops processing for the currently selected log.  
		/// 
		/// This needs to be called on all logs when the program is exited via the Exit 
		/// menu, in case there are multiple logs loaded
		/// </summary>
		public void StopProcessing()
		{
			try
			{
                lock(alock)
                {
                    _timer.Enabled = false;
                    // If called before Load, _timer is null. The exception that follows is
                    // swallowed by the catch below.
                    if (_conn.State != ConnectionState.Closed) _conn.Close();
                }
			}
			catch 
			{ 
				// do not want to bomb user out for this
			}
		} // StopProcessing

        public bool OpenConnection()
        {
            try
            {
                // Only a closed connection is opened. Any open failure is reported as false, and
                // the callers then skip their query.
                if (_conn.State == ConnectionState.Closed) _conn.Open();
            }
            catch (Exception e)
            {
                Log.LogError(ERR_U2005 + e.Message);
                return false;
            }

            return true;
        }
		#endregion

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);

		}

        public void DisplayFullTextData()
        {
            // if row selected...
            if (GetSelectedRowNumber() > 0)
            {
                // get full text data from repository
                string fullText = GetSelectedFullTextData();
                // ISNULL in SQL_GETTEXTDATA turns NULL textdata into '', so NULL and empty text
                // both give this message.
                if (fullText.Length == 0)
                {
                    MessageBox.Show(this, "The TextData is empty for this event.", "Information");
                }
                else
                {
                    // display in floating window
                    FormShowText form = new FormShowText(fullText);
                    // Passing this control as owner keeps the text window above it. The window is
                    // modeless, so several can be open at once.
                    form.Show(this);
                }
            } // if
        } // DisplayFullTextData

        #region Nested class for key-value pair
		// simple nested struct to hold key/value pair
        public struct LineItem
        {	
            /// <summary>
            /// Tab-separated fields in the same order as the columns, with the success flag in slot
            /// 10.
            /// </summary>
            public string display; // string to display in ListView
            /// <summary>
            /// The repository RowNumber, used to fetch the full textdata for this row.
            /// </summary>
            public int index; // index into database
        } // LineItem

        #endregion

    }  // MonitorListView
} // Alravio.UI
