using System;
using System.Windows.Forms;
using Alravio.Configuration;

namespace Alravio.UI
{
	/// <summary>
	/// The syslog server that every listener's syslog alerts go to.
	/// </summary>
	public class FormSyslog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.TextBox textBoxServer;
		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.NumericUpDown numericPort;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FormSyslog()
		{
			InitializeComponent();
			textBoxServer.Text = Syslog.Server;
			// Throws if the stored port lies outside the box's range of 0 to 65535.
			numericPort.Value = Syslog.Port;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Saves before the dialog closes; Cancel closes without saving.
			Syslog.Save(textBoxServer.Text, (int)numericPort.Value);
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelServer = new System.Windows.Forms.Label();
			this.textBoxServer = new System.Windows.Forms.TextBox();
			this.labelPort = new System.Windows.Forms.Label();
			this.numericPort = new System.Windows.Forms.NumericUpDown();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelServer
			// 
			this.labelServer.Location = new System.Drawing.Point(12, 15);
			this.labelServer.Name = "labelServer";
			this.labelServer.Size = new System.Drawing.Size(100, 20);
			this.labelServer.TabIndex = 0;
			this.labelServer.Text = "Syslog server:";
			// 
			// textBoxServer
			// 
			this.textBoxServer.Location = new System.Drawing.Point(120, 12);
			this.textBoxServer.Name = "textBoxServer";
			this.textBoxServer.Size = new System.Drawing.Size(250, 20);
			this.textBoxServer.TabIndex = 1;
			// 
			// labelPort
			// 
			this.labelPort.Location = new System.Drawing.Point(12, 41);
			this.labelPort.Name = "labelPort";
			this.labelPort.Size = new System.Drawing.Size(100, 20);
			this.labelPort.TabIndex = 2;
			this.labelPort.Text = "Port:";
			// 
			// numericPort
			// 
			this.numericPort.Maximum = 65535;
			this.numericPort.Location = new System.Drawing.Point(120, 38);
			this.numericPort.Name = "numericPort";
			this.numericPort.Size = new System.Drawing.Size(80, 20);
			this.numericPort.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Location = new System.Drawing.Point(214, 72);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(295, 72);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormSyslog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 107);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.textBoxServer);
			this.Controls.Add(this.labelPort);
			this.Controls.Add(this.numericPort);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSyslog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Syslog Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
