using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using Alravio.Configuration.Reports;

namespace Alravio.UI.Reports
{
	/// <summary>
	/// Object access report: the failed accesses, or the successful ones, with the object name.
	/// </summary>
	public class FailedObjectsReport : Alravio.UI.Reports.BasicAuditReport
	{
		private DevExpress.XtraReports.UI.XRLabel xrLabelObject;

		public FailedObjectsReport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds a days-back filter from the arguments and forwards it to the filter overload.
		/// </summary>
		public void SetDatasource(int daysBack, string loginNames, bool showSuccessOnly)
		{
			ReportSQLProvider.UserReportFilter filter = new ReportSQLProvider.UserReportFilter();
			filter.Choice = ReportSQLProvider.DateChoices.DaysBack;
			filter.DaysBack = daysBack;
			filter.LoginNames = loginNames;
			// Only Choice, DaysBack and LoginNames are set here; every other filter field keeps
			// its default.
			this.SetDatasource(filter, showSuccessOnly);
		}

		public void SetDatasource(ReportSQLProvider.UserReportFilter filter, bool showSuccessOnly)
		{
			// InitializeComponent sets the subtitle to "Failed Object Access"; only the
			// success-only view replaces it here.
			if (showSuccessOnly) this.xrLabelSubTitle.Text = "Object Access";
			this.Fill(filter, ReportSQLProvider.GetSQL_ObjectsAccess(filter, showSuccessOnly));
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.xrLabelObject = new DevExpress.XtraReports.UI.XRLabel();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// Detail
			// 
			this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
			this.xrLabelObject});
			this.Detail.Height = 50;
			this.xrLabelSubTitle.Text = "Failed Object Access";
			this.xrLabel5.Text = "Date/Time";
			// 
			// xrLabelObject
			// 
			this.xrLabelObject.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
			new DevExpress.XtraReports.UI.XRBinding("Text", null, "LogData5.ObjectName", "")});
			this.xrLabelObject.Location = new System.Drawing.Point(83, 25);
			this.xrLabelObject.Name = "xrLabelObject";
			this.xrLabelObject.Size = new System.Drawing.Size(884, 25);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
	}
}
