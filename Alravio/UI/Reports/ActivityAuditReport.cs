using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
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
			// Fill stores the query's rows as table LogData5, the table that Bind's members name.
			this.Fill(filter, ReportSQLProvider.GetSQL_SelfAudit(filter));
		}

		/// <summary>
		/// Replaces the base class binding, so a detail label shows a self-audit column in place of
		/// the default one.
		/// </summary>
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
