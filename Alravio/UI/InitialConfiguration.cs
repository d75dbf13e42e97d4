using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	/// <summary>
	/// First use: set up the logging database and register a database server.
	/// </summary>
	public class InitialConfiguration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Button buttonLogging;
		private System.Windows.Forms.Button buttonServer;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Close serves as both the accept and cancel button, so Enter and Escape each end the
		/// dialog with OK.
		/// </summary>
		public InitialConfiguration()
		{
			InitializeComponent();
		}

		private void buttonLogging_Click(object sender, EventArgs e)
		{
			// The result is ignored, so either step can be skipped or repeated in any order.
			new FormLogger().ShowDialog(this);
		}

		private void buttonServer_Click(object sender, EventArgs e)
		{
			new FormAddServer().ShowDialog(this);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelInfo = new System.Windows.Forms.Label();
			this.buttonLogging = new System.Windows.Forms.Button();
			this.buttonServer = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelInfo
			// 
			this.labelInfo.Location = new System.Drawing.Point(12, 12);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(360, 60);
			this.labelInfo.TabIndex = 0;
			this.labelInfo.Text = "Alravio Audit logs the events of its listeners in a SQL Server database. Set up that logging database, then register the database servers to audit.";
			// 
			// buttonLogging
			// 
			this.buttonLogging.Click += new System.EventHandler(this.buttonLogging_Click);
			this.buttonLogging.Location = new System.Drawing.Point(12, 85);
			this.buttonLogging.Name = "buttonLogging";
			this.buttonLogging.Size = new System.Drawing.Size(120, 23);
			this.buttonLogging.TabIndex = 1;
			this.buttonLogging.Text = "Logging...";
			// 
			// buttonServer
			// 
			this.buttonServer.Click += new System.EventHandler(this.buttonServer_Click);
			this.buttonServer.Location = new System.Drawing.Point(140, 85);
			this.buttonServer.Name = "buttonServer";
			this.buttonServer.Size = new System.Drawing.Size(120, 23);
			this.buttonServer.TabIndex = 2;
			this.buttonServer.Text = "Register Server...";
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(297, 125);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			// 
			// InitialConfiguration
			// 
			this.AcceptButton = this.buttonClose;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(384, 160);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.buttonLogging);
			this.Controls.Add(this.buttonServer);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InitialConfiguration";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Welcome to Alravio Audit";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
