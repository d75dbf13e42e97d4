using System;
using System.Windows.Forms;
using Alravio.Configuration.Reports;

namespace Alravio.UI
{
	/// <summary>
	/// Picks the login names and the dates of a report.
	/// </summary>
	public class ReportPickUserDate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelLogins;
		private System.Windows.Forms.TextBox textBoxLogins;
		private System.Windows.Forms.RadioButton radioButtonAll;
		private System.Windows.Forms.RadioButton radioButtonDaysBack;
		private System.Windows.Forms.NumericUpDown numericDaysBack;
		private System.Windows.Forms.RadioButton radioButtonDate;
		private System.Windows.Forms.DateTimePicker dateTimePickerDate;
		private System.Windows.Forms.RadioButton radioButtonRange;
		private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
		private System.Windows.Forms.DateTimePicker dateTimePickerTo;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public ReportPickUserDate()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The logins and the chosen dates.
		/// </summary>
		public ReportSQLProvider.UserReportFilter Filter
		{
			get
			{
				ReportSQLProvider.UserReportFilter filter = new ReportSQLProvider.UserReportFilter();
				// Trimmed but not split; the logins go on to the query as typed.
				filter.LoginNames = textBoxLogins.Text.Trim();
				// All dates unless another button is checked; the buttons share one container, so
				// at most one is.
				filter.Choice = ReportSQLProvider.DateChoices.AllDates;
				if (radioButtonDaysBack.Checked) filter.Choice = ReportSQLProvider.DateChoices.DaysBack;
				if (radioButtonDate.Checked) filter.Choice = ReportSQLProvider.DateChoices.Date;
				if (radioButtonRange.Checked) filter.Choice = ReportSQLProvider.DateChoices.DateRange;
				// The day count and all dates are set whatever the choice, so readers must go by
				// Choice.
				filter.DaysBack = (int)numericDaysBack.Value;
				// Date drops the time of day, so only whole days are passed on.
				filter.Date = dateTimePickerDate.Value.Date;
				filter.DateFrom = dateTimePickerFrom.Value.Date;
				filter.DateTo = dateTimePickerTo.Value.Date;
				return filter;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelLogins = new System.Windows.Forms.Label();
			this.textBoxLogins = new System.Windows.Forms.TextBox();
			this.radioButtonAll = new System.Windows.Forms.RadioButton();
			this.radioButtonDaysBack = new System.Windows.Forms.RadioButton();
			this.numericDaysBack = new System.Windows.Forms.NumericUpDown();
			this.radioButtonDate = new System.Windows.Forms.RadioButton();
			this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
			this.radioButtonRange = new System.Windows.Forms.RadioButton();
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLogins
			// 
			this.labelLogins.Location = new System.Drawing.Point(12, 15);
			this.labelLogins.Name = "labelLogins";
			this.labelLogins.Size = new System.Drawing.Size(100, 20);
			this.labelLogins.TabIndex = 0;
			this.labelLogins.Text = "Logins (a,b):";
			// 
			// textBoxLogins
			// 
			this.textBoxLogins.Location = new System.Drawing.Point(120, 12);
			this.textBoxLogins.Name = "textBoxLogins";
			this.textBoxLogins.Size = new System.Drawing.Size(250, 20);
			this.textBoxLogins.TabIndex = 1;
			// 
			// radioButtonAll
			// 
			this.radioButtonAll.Checked = true;
			this.radioButtonAll.Location = new System.Drawing.Point(12, 45);
			this.radioButtonAll.Name = "radioButtonAll";
			this.radioButtonAll.Size = new System.Drawing.Size(100, 20);
			this.radioButtonAll.TabIndex = 2;
			this.radioButtonAll.Text = "All dates";
			// 
			// radioButtonDaysBack
			// 
			this.radioButtonDaysBack.Location = new System.Drawing.Point(12, 71);
			this.radioButtonDaysBack.Name = "radioButtonDaysBack";
			this.radioButtonDaysBack.Size = new System.Drawing.Size(100, 20);
			this.radioButtonDaysBack.TabIndex = 3;
			this.radioButtonDaysBack.Text = "Last days:";
			// 
			// numericDaysBack
			// 
			this.numericDaysBack.Maximum = 3650;
			this.numericDaysBack.Value = 7;
			this.numericDaysBack.Location = new System.Drawing.Point(120, 71);
			this.numericDaysBack.Name = "numericDaysBack";
			this.numericDaysBack.Size = new System.Drawing.Size(80, 20);
			this.numericDaysBack.TabIndex = 4;
			// 
			// radioButtonDate
			// 
			this.radioButtonDate.Location = new System.Drawing.Point(12, 97);
			this.radioButtonDate.Name = "radioButtonDate";
			this.radioButtonDate.Size = new System.Drawing.Size(100, 20);
			this.radioButtonDate.TabIndex = 5;
			this.radioButtonDate.Text = "Date:";
			// 
			// dateTimePickerDate
			// 
			this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerDate.Location = new System.Drawing.Point(120, 97);
			this.dateTimePickerDate.Name = "dateTimePickerDate";
			this.dateTimePickerDate.Size = new System.Drawing.Size(150, 20);
			this.dateTimePickerDate.TabIndex = 6;
			// 
			// radioButtonRange
			// 
			this.radioButtonRange.Location = new System.Drawing.Point(12, 123);
			this.radioButtonRange.Name = "radioButtonRange";
			this.radioButtonRange.Size = new System.Drawing.Size(100, 20);
			this.radioButtonRange.TabIndex = 7;
			this.radioButtonRange.Text = "From / to:";
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerFrom.Location = new System.Drawing.Point(120, 123);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.Size = new System.Drawing.Size(120, 20);
			this.dateTimePickerFrom.TabIndex = 8;
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerTo.Location = new System.Drawing.Point(250, 123);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(120, 20);
			this.dateTimePickerTo.TabIndex = 9;
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Location = new System.Drawing.Point(214, 180);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 10;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(295, 180);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 11;
			this.buttonCancel.Text = "Cancel";
			// 
			// ReportPickUserDate
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 215);
			this.Controls.Add(this.labelLogins);
			this.Controls.Add(this.textBoxLogins);
			this.Controls.Add(this.radioButtonAll);
			this.Controls.Add(this.radioButtonDaysBack);
			this.Controls.Add(this.numericDaysBack);
			this.Controls.Add(this.radioButtonDate);
			this.Controls.Add(this.dateTimePickerDate);
			this.Controls.Add(this.radioButtonRange);
			this.Controls.Add(this.dateTimePickerFrom);
			this.Controls.Add(this.dateTimePickerTo);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportPickUserDate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Report";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
