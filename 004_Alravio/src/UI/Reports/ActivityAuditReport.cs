using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using System.Data.SqlClient;
using Alravio.Configuration;
using Alravio.Configuration.Reports;

namespace Alravio.UI.Reports
{
	/// <summary>
	/// Self audit report: the program's own recorded changes.
	/// </summary>
	public class ActivityAuditReport : Alravio.UI.Reports.BasicAuditReport
	{
		public ActivityAuditReport()
		{
			InitializeComponent();
		}

		public void SetDatasource(ReportSQLProvider.UserReportFilter filter)
		{
			this.xrLabelTimeFrame.Text = this.GetTimeFrame(filter);
			this.xrLabelDate.Text = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString();
			this.xrLabelFilters.Text = (filter.LoginNames == "") ? "N/A" : filter.LoginNames;

			SqlConnection conn = new SqlConnection();
			conn.ConnectionString = DefaultReportServer.ConnectionString;
			conn.Open();
			System.Data.DataSet ds = new System.Data.DataSet();
			SqlDataAdapter SqlDA = new SqlDataAdapter(ReportSQLProvider.GetSQL_SelfAudit(filter), conn);
			SqlDA.Fill(ds, "LogData5");
			this.DataSource = null;
			if (ds.Tables[0].Rows.Count > 0) this.DataSource = ds;
			conn.Close();
		}

		private static void Bind(XRLabel label, string dataMember)
		{
			label.DataBindings.Clear();
			label.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "LogData5." + dataMember, "") });
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.xrLabelSubTitle.Text = "Self Audit";
			this.xrLabel5.Text = "Date/Time";
			this.xrLabel6.Text = "User";
			this.xrLabel7.Text = "Workstation";
			this.xrLabel8.Text = "Event";
			Bind(this.xrLabelDetail1, "EffDate");
			Bind(this.xrLabelDetail2, "UserIdentity");
			Bind(this.xrLabelDetail3, "Workstation");
			Bind(this.xrLabelDetail4, "EventDescr");
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
	}
}
