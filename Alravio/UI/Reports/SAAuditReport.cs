/*
 * Report of audit activity for the sa login, built on BasicAuditReport's shared header labels plus
 * one detail label showing each row's text. The caller picks a filter through one of the
 * SetDatasource overloads. The header labels are then filled from that filter, and the audit query
 * from ReportSQLProvider runs against the logging server in DefaultReportServer. The result
 * becomes the report's data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using DevExpress.XtraReports.UI;
using System.Data.SqlClient;
using Alravio.Configuration.Reports;
using Alravio.Configuration;

namespace Alravio.UI.Reports
{
	/// <summary>
	/// Audit report of the activity of the sa login.
	/// </summary>
	public class SAAuditReport : BasicAuditReport
	{
        /// <summary>
        /// Bound to LogData5.TextData, so the table name given to adapter.Fill in SetDatasource
        /// must stay LogData5.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
       
        private System.ComponentModel.IContainer components = null;

		public SAAuditReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4});
            this.Detail.Height = 59;
            // 
            // xrLabelSubTitle
            // 
            this.xrLabelSubTitle.ParentStyleUsing.UseFont = false;
            this.xrLabelSubTitle.Text = "SA Audit Report";
            // 
            // xrLabelTitle
            // 
            this.xrLabelTitle.ParentStyleUsing.UseFont = false;
            // 
            // xrLabelDate
            // 
            this.xrLabelDate.ParentStyleUsing.UseFont = false;
            // 
            // xrLabel21
            // 
            this.xrLabel21.ParentStyleUsing.UseFont = false;
            // 
            // xrLabelTimeFrame
            // 
            this.xrLabelTimeFrame.ParentStyleUsing.UseFont = false;
            // 
            // xrLabel18
            // 
            this.xrLabel18.ParentStyleUsing.UseFont = false;
            // 
            // xrLabelFilters
            // 
            this.xrLabelFilters.ParentStyleUsing.UseFont = false;
            this.xrLabelFilters.Text = "sa";
            // 
            // xrLabel20
            // 
            this.xrLabel20.ParentStyleUsing.UseFont = false;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.ParentStyleUsing.UseFont = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.ParentStyleUsing.UseFont = false;
            // 
            // xrLine1
            // 
            this.xrLine1.Location = new System.Drawing.Point(33, 50);
            this.xrLine1.ParentStyleUsing.UseBorderColor = false;
            this.xrLine1.ParentStyleUsing.UseForeColor = false;
            // 
            // xrLabel7
            // 
            this.xrLabel7.ParentStyleUsing.UseFont = false;
            // 
            // xrLabel6
            // 
            this.xrLabel6.ParentStyleUsing.UseFont = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.ParentStyleUsing.UseFont = false;
            // 
            // xrLabel8
            // 
            this.xrLabel8.ParentStyleUsing.UseFont = false;
            // 
            // xrLine2
            // 
            this.xrLine2.ParentStyleUsing.UseBorderColor = false;
            this.xrLine2.ParentStyleUsing.UseForeColor = false;
            // 
            // xrLine3
            // 
            this.xrLine3.ParentStyleUsing.UseBorderColor = false;
            this.xrLine3.ParentStyleUsing.UseForeColor = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "LogData5.TextData", "")});
            this.xrLabel4.Location = new System.Drawing.Point(83, 25);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.Size = new System.Drawing.Size(884, 25);
            this.xrLabel4.Text = "xrLabel4";
            // 
            // SAAuditReport
            // 
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        /// <summary>
        /// Shortcut overload that reports the last daysBack days for the sa login only.
        /// </summary>
        public void SetDatasource(int daysBack)
        {
            ReportSQLProvider.UserReportFilter filter = new ReportSQLProvider.UserReportFilter();
            filter.Choice = ReportSQLProvider.DateChoices.DaysBack;
            filter.DaysBack = daysBack;
            filter.LoginNames = "sa";
            SetDatasource(filter);
        }

        public void SetDatasource(ReportSQLProvider.UserReportFilter filter)
        {
            // Fill
            this.xrLabelTimeFrame.Text = GetTimeFrame(filter);
            this.xrLabelDate.Text = DateTime.Now.ToShortDateString()
                + " " + DateTime.Now.ToLongTimeString();
            // An empty login filter is shown as N/A in the header.
            if (filter.LoginNames == "")
                this.xrLabelFilters.Text = "N/A";
            else
                this.xrLabelFilters.Text = filter.LoginNames;

            // Connect
            SqlConnection conn = new SqlConnection();
            conn.ConnectionString = DefaultReportServer.ConnectionString;
            conn.Open();

            // Query
            string sql = ReportSQLProvider.GetSQL_Audit(filter);

            DataSet dataSet = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);
            // The table is named LogData5 to match the detail label's binding.
            adapter.Fill(dataSet, "LogData5");

            // Fill it out
            this.DataSource = null;
            // The data source stays null when the query returns no rows; ShowAliasesAndLogo
            // receives the data set either way.
            if (dataSet.Tables[0].Rows.Count > 0)
                this.DataSource = dataSet;
            this.ShowAliasesAndLogo(dataSet);

            // Close connection
            conn.Close();
        }
	}
}
