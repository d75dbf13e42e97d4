/*
 * Shows the rows of an audit table in a virtual-mode ListView and adds new rows by polling the
 * database on a timer. Load sets the table name and connection, clears the list and starts the
 * timer. Each tick builds a query for rows whose rowNumber is above the highest one loaded so far,
 * limited to today or to a date range and, if set, to text filters. Each row is turned into a
 * tab-joined line and put at the front of fileFull. RetrieveVirtualItem splits these lines back
 * into columns when the list draws them, and StopProcessing halts the timer and closes the
 * connection.
 */
#region USING

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Alravio.Debug;

#endregion

namespace Alravio.UI
{
  public class SelfAuditListView : ListView
  {
    private const string ERR_U2001 = "U2001 - ERROR - Error while loading screen: ";
    private const string ERR_U2002 = "U2002 - ERROR - Error while processing new records: ";
    private const string ERR_U2003 = "U2003 - ERROR - Error while requesting item for display: ";
    private const string ERR_U2004 = "U2004 - ERROR - Error while initializing screen: ";
    private const string ERR_U2005 = "U2005 - ERROR - Error while opening database connection: ";
    private const string ERR_U2006 = "U2006 - ERROR - Error while requesting selected rownumber: ";

    /// <summary>
    /// Each tick fetches at most 1000 rows, oldest EffDate first.
    /// </summary>
    private const string SQL_GETDATA = @"SELECT top 1000 rowNumber, EffDate, EventId, EventDescr, UserIdentity, Workstation FROM ";
    private const string SQL_TODAYONLY = @" datepart(yy, getdate()) = datepart(yy, EffDate )	and datepart(mm, getdate()) = datepart(mm, EffDate ) and datepart(dd, getdate()) = datepart(dd, EffDate ) ";
    private const string SQL_TIMEFRAME = @" EffDate BETWEEN @from AND @to ";
    /// <summary>
    /// The placeholder is replaced with the text of _lastID before the query runs, so only rows
    /// above the highest rowNumber loaded so far come back.
    /// </summary>
    private const string SQL_ROWID = @" rowNumber > ##row## ";
    private const string SQL_ORDER = @" ORDER BY EffDate ASC";
    /// <summary>
    /// Each empty filter is sent as "%", which matches any value. isnull turns a null column into
    /// an empty string, so rows with nulls still match "%".
    /// </summary>
    private const string SQL_DATAFILTER = @" isnull(workstation, '') like @host AND isnull(userIdentity, '') like @login AND isnull(eventDescr, '') like @text ";

    /// <summary>
    /// Highest rowNumber loaded so far; Load sets it back to 0.
    /// </summary>
    private int _lastID = 0;
    private string SQL_TABLE = "";

    private object alock = new object();
    private System.Timers.Timer _timer = null;
    private SqlConnection _conn = null;
    /// <summary>
    /// Read once when the control is built and used as the timer interval in milliseconds.
    /// </summary>
    private double _duration = Alravio.Configuration.Storage.RefreshRate;
    private ImageList _imageList = null;
    DateTime _start = DateTime.Now;
    DateTime _end = DateTime.Now;
    bool _isToday = true;
    string _host = "";
    string _user = "";
    string _text = "";
    /// <summary>
    /// Lines in display order, newest first, because each row is inserted at index 0.
    /// </summary>
    List<LineItem> fileFull = new List<LineItem>();

    /// <summary>
    /// display holds the four column texts joined by tabs; index holds the row's rowNumber.
    /// </summary>
    public struct LineItem
    {
      public string display;
      public int index;
    }

    // CONSTRUCTOR ////////////////////////////////////////////////////////

    public SelfAuditListView()
    {
      InitializeComponent();

      Initialize();
    }

    public int LastID { get { return _lastID; } }

    public void Load(
      string connectionString, 
      string database, 
      ImageList imageList
    )
    {
      lock (alock)
      {
        _imageList = imageList;

        ClearItems();

        // For a database named "Audit" this gives " Audit..Alravio_S3lfAud1t (NOLOCK) ", which
        // goes right after FROM.
        SQL_TABLE = @" " + database + "..";
        SQL_TABLE += "Alravio_S3lfAud1t (NOLOCK) ";

        _conn = new SqlConnection( connectionString );
        _lastID = 0;

        // System.Timers.Timer takes its interval in milliseconds. With this control as its
        // synchronizing object, Elapsed runs on the control's thread, which alone touches fileFull.
        _timer = new System.Timers.Timer( _duration );
        _timer.SynchronizingObject = this;
        _timer.Elapsed += new System.Timers.ElapsedEventHandler( _timer_Elapsed );
        _timer.Enabled = true;
      }
    }

    private void _timer_Elapsed( object sender, System.Timers.ElapsedEventArgs e )
    {
      string query;

      lock (alock)
      {
        // Turning the timer off for the whole tick stops a slow query from running into the next
        // Elapsed.
        _timer.Enabled = false;
        try
        {
          if (!OpenConnection()) return;

          query = "";

          bool useFilter = false;

          // In today mode the year, month and day of EffDate are compared with the server's
          // current date. Otherwise BETWEEN takes FromDate to ToDate with both ends included.
          if (IsToday)
            query = SQL_GETDATA + SQL_TABLE + @" WHERE " + SQL_ROWID + @" AND " + SQL_TODAYONLY;
          else 
            query = SQL_GETDATA + SQL_TABLE + @" WHERE " + SQL_ROWID + @" AND " + SQL_TIMEFRAME;

          // If any of the three filters has text, the filter clause is added and all three
          // parameters are set.
          if (this.FilterHost + this.FilterText + this.FilterUser != "")
          {
            query += @" AND " + SQL_DATAFILTER ;
            useFilter = true;
          }

          query += SQL_ORDER;

          // For example, when _lastID is 250 the clause becomes "rowNumber > 250".
          query = query.Replace("##row##", _lastID.ToString());

          SqlDataAdapter adapter = new SqlDataAdapter(query, _conn);
          // The dates go as parameters, so the server reads them whatever the culture.
          adapter.SelectCommand.Parameters.AddWithValue( "@from", FromDate );
          adapter.SelectCommand.Parameters.AddWithValue( "@to", ToDate );
          if (useFilter)
          {
            adapter.SelectCommand.Parameters.AddWithValue( "@host", this.FilterHost.Length == 0 ? "%" : this.FilterHost );
            adapter.SelectCommand.Parameters.AddWithValue( "@text", this.FilterText.Length == 0 ? "%" : this.FilterText );
            adapter.SelectCommand.Parameters.AddWithValue( "@login", this.FilterUser.Length == 0 ? "%" : this.FilterUser );
          }
          DataTable table = new DataTable();
          adapter.Fill(table);

          foreach (DataRow row in table.Rows)
          {
            // don't change "_lastID" if is less than the previously one
            if ((int)row["RowNumber"] > _lastID) _lastID = (int)row["RowNumber"];

            // The four texts follow the column header order: date, user, workstation, description.
            string[] text = new string[4];
            int i = -1;
            string dt = ((DateTime)row["EffDate"]).ToString();

            string userIdentity = row["userIdentity"] == DBNull.Value ? "" : (string)row["userIdentity"];
            string eventDescr = row["eventDescr"] == DBNull.Value ? "" : (string)row["eventDescr"];
            string host = row["workstation"] == DBNull.Value ? "" : (string)row["workstation"];

            text[++i] = dt;
            text[++i] = userIdentity;
            text[++i] = host;
            text[++i] = eventDescr;

            string s = "";
            // Every element gets a tab after it, so the line ends with a tab. Splitting it later
            // gives five parts, and the last one is empty.
            foreach (string element in text) s += element + '\t';

            LineItem line;
            line.display = s;
            line.index = (int)row["rownumber"];

            // Rows arrive in ascending EffDate order, so putting each at the front reverses them:
            // rows A, B, C become C, B, A.
            fileFull.Insert(0, line );
          }

          // VirtualListSize changes only when new rows came in; the ListView then asks for items
          // up to the new count.
          if (table.Rows.Count > 0)
            SetCount();
        }
        catch (Exception exc)
        {
          Debug.Log.LogError(ERR_U2002 + exc.Message);
        }
        finally
        {
          // Polling goes on, also after a failed open.
          _timer.Enabled = true;
        }
      }
    }

    private void ClearItems()
    {
      // A new list is made rather than clearing the old one, and the count is set to 0.
      fileFull = new List<LineItem>();
      VirtualListSize = 0;
      SetCount();
    }

    private void SetCount()
    {
      VirtualListSize = fileFull.Count;
    }

    public string FilterHost { get { return _host; } set { _host = value; } }
    public string FilterText { get { return _text; } set { _text = value; } }
    public string FilterUser { get { return _user; } set { _user = value; } }

    private void Initialize()
    {
      this.VirtualMode = true;
      this.FullRowSelect = true;
      this.View = System.Windows.Forms.View.Details;

      try
      {
        this.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler( SelfAuditListView_RetrieveVirtualItem );

        this.SmallImageList = _imageList;

        // 
        // listViewSelfAudit
        // 
        this.Columns.AddRange( new ColumnHeader[] {
        new ColumnHeader(),
        new ColumnHeader(),
        new ColumnHeader(),
        new ColumnHeader()} );
        this.Columns[0].Text = "Date/Time";
        this.Columns[0].Width = 130;
        this.Columns[1].Text = "Logged In User";
        this.Columns[1].Width = 130;
        this.Columns[2].Text = "Workstation";
        this.Columns[2].Width = 100;
        this.Columns[3].Text = "Event Description";
        this.Columns[3].Width = 600;
        this.View = System.Windows.Forms.View.Details;
        this.Dock = System.Windows.Forms.DockStyle.Fill;
        this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
        this.FullRowSelect = true;
        this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.Location = new System.Drawing.Point( 0, 49 );
        this.MultiSelect = false;
        this.Name = "listViewSelfAudit";
        this.Size = new System.Drawing.Size( 448, 241 );
        this.TabIndex = 1;
        this.BorderStyle = BorderStyle.FixedSingle;

        this.SetCount();
      }
      catch (Exception exc)
      {
        Alravio.Debug.Log.LogError(ERR_U2004 + exc.Message);
      }
    }

    public bool IsToday { get { return _isToday; } set { _isToday = value; } }

    public DateTime FromDate { get { return _start; } set { _start = value; } }

    public DateTime ToDate { get { return _end; } set { _end = value; } }

    /// <summary>
    /// Returns the stored line at the index. If the index is out of range it logs the error and
    /// returns an empty string.
    /// </summary>
    private string GetLine( int index )
    {
      LineItem item;
      string rtn = "";

      try
      {
        item = (LineItem)fileFull[index];
        rtn = item.display;
      }
      catch (Exception exc)
      {
        Debug.Log.LogError(ERR_U2003 + exc.Message);
        System.Diagnostics.Debug.WriteLine("Error: " + exc.Message);
      }

      return rtn;
    }

    // EVENTS ////////////////////////////////////////////////////////////////////////////
    protected void SelfAuditListView_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
    {
      // The ListView calls this for each index it needs to draw. The first tab-separated part
      // becomes the item text and the others become subitems.
      string s = GetLine( e.ItemIndex );
      ListViewItem lvItem = new ListViewItem();

      try
      {
        string[] ss = s.Split( '\t' );
        for (int i = 0; i < ss.GetLength( 0 ); i++)
        {
          string child = ss[i].ToString();
          if (i == 0)
            lvItem.Text = child;
          else
            lvItem.SubItems.Add( child );
        }
      }
      catch
      {
        // If splitting fails, the item is handed back with empty text.
        lvItem.Text = "";
      }
      finally
      {
      }

      e.Item = lvItem;
    }

    /// <summary>
    /// Any exception is swallowed. If Load never ran, _timer and _conn are null, and the resulting
    /// exception is caught here.
    /// </summary>
    public void StopProcessing()
    {
      try
      {
        lock (alock)
        {
          _timer.Enabled = false;
          if (_conn.State != ConnectionState.Closed) _conn.Close();
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Opens the connection only when it is Closed and returns true in any other state. It logs the
    /// error and returns false if opening throws; the tick then skips the query.
    /// </summary>
    public bool OpenConnection()
    {
      try
      {
        if (_conn.State == ConnectionState.Closed) _conn.Open();
        return true;
      }
      catch (Exception exc)
      {
        Debug.Log.LogError(ERR_U2005 + exc.Message);
      }

      return false;
    }

    /// <summary>
    /// Suspends and resumes layout with nothing in between; the real setup is done in Initialize.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.ResumeLayout( false );
    }
  }
}
