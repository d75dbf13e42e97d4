using System;
using System.Windows.Forms;

namespace EVVAREX.Express.UI
{
	/// <summary>
	/// The splash window shown while the program starts.
	/// </summary>
	public class Welcome : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelInfo;

		public Welcome()
		{
			// With no border there is no title bar or close box, so only code closes this window.
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20F);
			this.labelTitle.Location = new System.Drawing.Point(20, 40);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(360, 40);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Alravio Audit";
			// 
			// labelInfo
			// 
			this.labelInfo.Location = new System.Drawing.Point(20, 90);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(360, 20);
			this.labelInfo.TabIndex = 1;
			this.labelInfo.Text = "SQL Server security auditing - starting...";
			// 
			// Welcome
			// 
			this.ClientSize = new System.Drawing.Size(400, 160);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelInfo);
			this.Name = "Welcome";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Alravio Audit";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
