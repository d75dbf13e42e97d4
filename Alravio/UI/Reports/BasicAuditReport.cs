using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using DevExpress.XtraReports.UI;
using Alravio.Configuration;
using Alravio.Configuration.Reports;

namespace Alravio.UI.Reports
{
	/// <summary>
	/// The layout the audit reports share: a header with the title, subtitle, print date, time
	/// frame and login filter above the column headings, a detail line per logged event, and a
	/// page footer.
	/// </summary>
	public class BasicAuditReport : DevExpress.XtraReports.UI.XtraReport
	{
		/// <summary>
		/// Protected so subclasses can retitle the headings and rebind the detail labels.
		/// </summary>
		protected DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
		protected DevExpress.XtraReports.UI.PageFooterBand PageFooter;
		protected DevExpress.XtraReports.UI.DetailBand Detail;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelTitle;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelSubTitle;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel21;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelDate;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel18;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelTimeFrame;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel20;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelFilters;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelServerAlias;
		protected DevExpress.XtraReports.UI.XRPictureBox xrPictureBoxLogo;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel5;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel6;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel7;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel8;
		protected DevExpress.XtraReports.UI.XRLabel xrLabel16;
		protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
		protected DevExpress.XtraReports.UI.XRLine xrLine1;
		protected DevExpress.XtraReports.UI.XRLine xrLine2;
		protected DevExpress.XtraReports.UI.XRLine xrLine3;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelDetail1;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelDetail2;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelDetail3;
		protected DevExpress.XtraReports.UI.XRLabel xrLabelDetail4;

		public BasicAuditReport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The header text for the filter's date choice.
		/// </summary>
		protected string GetTimeFrame(ReportSQLProvider.UserReportFilter filter)
		{
			switch (filter.Choice)
			{
				case ReportSQLProvider.DateChoices.DaysBack:
					// Zero days back reads as Today; 7 gives "Last 7 days".
					return filter.DaysBack == 0 ? "Today" : "Last " + filter.DaysBack.ToString() + " days";
				case ReportSQLProvider.DateChoices.Date:
					return filter.Date.ToShortDateString();
				case ReportSQLProvider.DateChoices.DateRange:
					return filter.DateFrom.ToShortDateString() + " - " + filter.DateTo.ToShortDateString();
			}
			// AllDates, and any choice not listed above, shows as all dates.
			return "All dates";
		}

		/// <summary>
		/// Fills the header for the filter and binds the rows of sql from the logging database;
		/// no rows leave the report empty.
		/// </summary>
		protected void Fill(ReportSQLProvider.UserReportFilter filter, string sql)
		{
			this.xrLabelTimeFrame.Text = this.GetTimeFrame(filter);
			this.xrLabelDate.Text = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString();
			// An empty login filter means every login and shows as N/A.
			this.xrLabelFilters.Text = (filter.LoginNames == "") ? "N/A" : filter.LoginNames;

			using (SqlConnection conn = new SqlConnection(DefaultReportServer.ConnectionString))
			{
				conn.Open();
				System.Data.DataSet ds = new System.Data.DataSet();
				// The table name must match the "LogData5." prefix of every detail binding.
				new SqlDataAdapter(sql, conn).Fill(ds, "LogData5");
				this.DataSource = null;
				// With no rows nothing is bound, so the report prints only its header and footer.
				if (ds.Tables[0].Rows.Count > 0) this.DataSource = ds;
				// Runs even with no rows; the alias label then ends up empty.
				this.ShowAliasesAndLogo(ds);
			}
		}

		/// <summary>
		/// The header names the aliases of the servers whose rows ds holds, and shows the logo
		/// when one is set and its file exists.
		/// </summary>
		protected void ShowAliasesAndLogo(System.Data.DataSet ds)
		{
			System.Collections.Hashtable aliases = Alravio.Configuration.ServerAliases.Aliases;
			List<string> shown = new List<string>();
			// A query without a server name column leaves the alias label empty.
			if (ds.Tables[0].Columns.Contains("SQLXPertSQLServerName"))
				foreach (System.Data.DataRow row in ds.Tables[0].Rows)
				{
					// Names are lowercased before the lookup, so the alias table needs lowercase
					// keys; a null name becomes "" and finds no alias.
					string alias = (string)aliases[Convert.ToString(row["SQLXPertSQLServerName"]).ToLower()];
					// Each alias appears once, in the order first met: rows from servers A, B, A
					// give "A, B".
					if (alias != null && alias != "" && !shown.Contains(alias)) shown.Add(alias);
				}
			this.xrLabelServerAlias.Text = string.Join(", ", shown.ToArray());

			string logo = Alravio.Configuration.Logo.LogoPath;
			if (logo != "" && System.IO.File.Exists(logo))
				this.xrPictureBoxLogo.Image = Image.FromFile(logo);
		}

		/// <summary>
		/// A label at a place of its band.
		/// </summary>
		private static XRLabel NewLabel(string text, int x, int y, int width)
		{
			XRLabel label = new XRLabel();
			label.Text = text;
			label.Location = new Point(x, y);
			// Height 25 equals the detail band height, so each event fills one line.
			label.Size = new Size(width, 25);
			return label;
		}

		/// <summary>
		/// A detail label bound to a column of the LogData5 table that Fill creates; subclasses may
		/// rebind it.
		/// </summary>
		private static XRLabel NewDetail(string dataMember, int x, int width)
		{
			XRLabel label = NewLabel("", x, 0, width);
			label.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "LogData5." + dataMember, "") });
			return label;
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.PageHeader = new PageHeaderBand();
			this.PageFooter = new PageFooterBand();
			this.Detail = new DetailBand();
			this.xrLabelTitle = NewLabel("Alravio Audit", 0, 0, 600);
			this.xrLabelSubTitle = NewLabel("", 0, 33, 600);
			this.xrLabel21 = NewLabel("Printed:", 0, 66, 100);
			this.xrLabelDate = NewLabel("", 100, 66, 300);
			this.xrLabel18 = NewLabel("Time Frame:", 0, 91, 100);
			this.xrLabelTimeFrame = NewLabel("", 100, 91, 300);
			this.xrLabel20 = NewLabel("Logins:", 0, 116, 100);
			this.xrLabelFilters = NewLabel("", 100, 116, 300);
			this.xrLabelServerAlias = NewLabel("", 400, 66, 300);
			this.xrPictureBoxLogo = new XRPictureBox();
			this.xrPictureBoxLogo.Location = new Point(600, 0);
			this.xrPictureBoxLogo.Size = new Size(200, 60);
			this.xrLine1 = new XRLine();
			this.xrLine1.Location = new Point(0, 141);
			this.xrLabel5 = NewLabel("Date", 0, 144, 200);
			this.xrLabel6 = NewLabel("Login Name", 200, 144, 200);
			this.xrLabel7 = NewLabel("Host Name", 400, 144, 200);
			this.xrLabel8 = NewLabel("Application Name", 600, 144, 300);
			this.xrLine2 = new XRLine();
			this.xrLine2.Location = new Point(0, 168);
			this.xrLabelDetail1 = NewDetail("StartTime", 0, 200);
			this.xrLabelDetail2 = NewDetail("LoginName", 200, 200);
			this.xrLabelDetail3 = NewDetail("HostName", 400, 200);
			this.xrLabelDetail4 = NewDetail("ApplicationName", 600, 300);
			this.xrLine3 = new XRLine();
			this.xrLine3.Location = new Point(0, 0);
			this.xrLabel16 = NewLabel("Page", 0, 5, 100);
			this.xrPageInfo1 = new XRPageInfo();
			this.xrPageInfo1.Location = new Point(100, 5);
			// 
			// PageHeader
			// 
			this.PageHeader.Controls.AddRange(new XRControl[] {
			this.xrLabelTitle, this.xrLabelSubTitle, this.xrLabel21, this.xrLabelDate, this.xrLabel18, this.xrLabelTimeFrame,
			this.xrLabel20, this.xrLabelFilters, this.xrLabelServerAlias, this.xrPictureBoxLogo, this.xrLine1,
			this.xrLabel5, this.xrLabel6, this.xrLabel7, this.xrLabel8, this.xrLine2});
			this.PageHeader.Height = 170;
			// 
			// Detail
			// 
			this.Detail.Controls.AddRange(new XRControl[] {
			this.xrLabelDetail1, this.xrLabelDetail2, this.xrLabelDetail3, this.xrLabelDetail4});
			this.Detail.Height = 25;
			// 
			// PageFooter
			// 
			this.PageFooter.Controls.AddRange(new XRControl[] { this.xrLine3, this.xrLabel16, this.xrPageInfo1 });
			this.PageFooter.Height = 33;
			// 
			// BasicAuditReport
			// 
			this.Bands.AddRange(new Band[] { this.PageHeader, this.Detail, this.PageFooter });
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
	}
}
