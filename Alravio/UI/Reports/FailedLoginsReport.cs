/*
 * Fills an audit report with login records fetched from the default report server. The
 * three-argument SetDatasource builds a days-back filter and hands it to the two-argument
 * overload. That overload writes the time frame, run time and login filter into the header labels.
 * It then runs either the logins query or the failed-logins query, and binds the result only when
 * rows come back. Each call opens and closes its own connection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Data.SqlClient;
using Alravio.Configuration;
using Alravio.Configuration.Reports;

namespace Alravio.UI.Reports
{
	/// <summary>
	/// Summary description for FailedLoginsReport.
	/// </summary>
	public class FailedLoginsReport : Alravio.UI.Reports.BasicAuditReport
	{
		private System.ComponentModel.IContainer components = null;

		public FailedLoginsReport()
		{
            InitializeComponent();
		}
        /// <summary>
        /// Example: daysBack 7 with loginNames "" gives a 7-day window, and the filter label shows
        /// "N/A".
        /// </summary>
        public void SetDatasource(int daysBack, string loginNames, bool showSuccessOnly)
        {
            ReportSQLProvider.UserReportFilter filter = new ReportSQLProvider.UserReportFilter();
            filter.Choice = ReportSQLProvider.DateChoices.DaysBack;
            filter.DaysBack = daysBack; 
            filter.LoginNames = loginNames;
            this.SetDatasource(filter, showSuccessOnly);
        }
		public void SetDatasource(ReportSQLProvider.UserReportFilter filter, bool showSuccessOnly)
		{
			this.xrLabelTimeFrame.Text = this.GetTimeFrame(filter);
            this.xrLabelDate.Text = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString();

			if(filter.LoginNames == "") 
				this.xrLabelFilters.Text = "N/A";			
			else this.xrLabelFilters.Text = filter.LoginNames;

			SqlConnection conn = new SqlConnection();
            conn.ConnectionString = DefaultReportServer.ConnectionString;		
			conn.Open();

			string sql = "";
            // The subtitle keeps its designer text "Failed Logins" unless showSuccessOnly switches
            // it to "Logins".
            if (showSuccessOnly)
            {
                this.xrLabelSubTitle.Text = "Logins";
                sql = ReportSQLProvider.GetSQL_Logins(filter);                
            }
			else sql = ReportSQLProvider.GetSQL_FailedLogins(filter);

			System.Data.DataSet ds = new System.Data.DataSet();
			SqlDataAdapter adapter = new SqlDataAdapter(sql, conn);			
			adapter.Fill(ds, "LogData5");
			// Clearing first means an empty result leaves the report unbound instead of keeping
			// rows from a previous call.
			this.DataSource = null;
			if(ds.Tables[0].Rows.Count > 0) this.DataSource = ds;
			this.ShowAliasesAndLogo(ds);
			conn.Close();		
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
 
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // PageHeader
            // 
            this.PageHeader.Height = 169;
            // 
            // PageFooter
            // 
            this.PageFooter.Height = 33;
            // 
            // xrLabelSubTitle
            // 
            this.xrLabelSubTitle.ParentStyleUsing.UseFont = false;
            this.xrLabelSubTitle.Text = "Failed Logins";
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
			this.xrLabel5.Text = "Date/Time";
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
			// xrLabelServerAlias
			// 
			this.xrLabelServerAlias.ParentStyleUsing.UseFont = false;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
	}                             
}
