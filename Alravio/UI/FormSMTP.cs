using System;
using System.Windows.Forms;
using Alravio.Configuration;

namespace Alravio.UI
{
	/// <summary>
	/// The mail server settings that every listener's SMTP alerts use.
	/// </summary>
	public class FormSMTP : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.TextBox textBoxServer;
		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.NumericUpDown numericPort;
		private System.Windows.Forms.Label labelFrom;
		private System.Windows.Forms.TextBox textBoxFrom;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.TextBox textBoxTo;
		private System.Windows.Forms.CheckBox checkBoxCredentials;
		private System.Windows.Forms.Label labelUID;
		private System.Windows.Forms.TextBox textBoxUID;
		private System.Windows.Forms.Label labelPWD;
		private System.Windows.Forms.TextBox textBoxPWD;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FormSMTP()
		{
			InitializeComponent();
			textBoxServer.Text = SMTP.SMTPAddress;
			// numericPort allows only 0 to 65535. A stored port outside that range makes this
			// assignment throw.
			numericPort.Value = SMTP.Port;
			textBoxFrom.Text = SMTP.SMTPFrom;
			textBoxTo.Text = SMTP.SMTPTo;
			checkBoxCredentials.Checked = SMTP.UseCredentials;
			textBoxUID.Text = SMTP.SMTPUserId;
			textBoxPWD.Text = SMTP.SMTPPassword;
		}

		/// <summary>
		/// Only this handler saves. Cancel closes without calling Save, so edits are discarded.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// User and password are saved even when credentials are unchecked, along with the
			// checkbox state.
			SMTP.Save(textBoxServer.Text, (int)numericPort.Value, textBoxFrom.Text, textBoxTo.Text,
				checkBoxCredentials.Checked, textBoxUID.Text, textBoxPWD.Text);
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
			this.labelFrom = new System.Windows.Forms.Label();
			this.textBoxFrom = new System.Windows.Forms.TextBox();
			this.labelTo = new System.Windows.Forms.Label();
			this.textBoxTo = new System.Windows.Forms.TextBox();
			this.checkBoxCredentials = new System.Windows.Forms.CheckBox();
			this.labelUID = new System.Windows.Forms.Label();
			this.textBoxUID = new System.Windows.Forms.TextBox();
			this.labelPWD = new System.Windows.Forms.Label();
			this.textBoxPWD = new System.Windows.Forms.TextBox();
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
			this.labelServer.Text = "SMTP server:";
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
			// labelFrom
			// 
			this.labelFrom.Location = new System.Drawing.Point(12, 67);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(100, 20);
			this.labelFrom.TabIndex = 4;
			this.labelFrom.Text = "From:";
			// 
			// textBoxFrom
			// 
			this.textBoxFrom.Location = new System.Drawing.Point(120, 64);
			this.textBoxFrom.Name = "textBoxFrom";
			this.textBoxFrom.Size = new System.Drawing.Size(250, 20);
			this.textBoxFrom.TabIndex = 5;
			// 
			// labelTo
			// 
			this.labelTo.Location = new System.Drawing.Point(12, 93);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(100, 20);
			this.labelTo.TabIndex = 6;
			this.labelTo.Text = "To (a;b):";
			// 
			// textBoxTo
			// 
			this.textBoxTo.Location = new System.Drawing.Point(120, 90);
			this.textBoxTo.Name = "textBoxTo";
			this.textBoxTo.Size = new System.Drawing.Size(250, 20);
			this.textBoxTo.TabIndex = 7;
			// 
			// checkBoxCredentials
			// 
			this.checkBoxCredentials.Location = new System.Drawing.Point(120, 116);
			this.checkBoxCredentials.Name = "checkBoxCredentials";
			this.checkBoxCredentials.Size = new System.Drawing.Size(250, 20);
			this.checkBoxCredentials.TabIndex = 8;
			this.checkBoxCredentials.Text = "Use credentials";
			// 
			// labelUID
			// 
			this.labelUID.Location = new System.Drawing.Point(12, 145);
			this.labelUID.Name = "labelUID";
			this.labelUID.Size = new System.Drawing.Size(100, 20);
			this.labelUID.TabIndex = 9;
			this.labelUID.Text = "User:";
			// 
			// textBoxUID
			// 
			this.textBoxUID.Location = new System.Drawing.Point(120, 142);
			this.textBoxUID.Name = "textBoxUID";
			this.textBoxUID.Size = new System.Drawing.Size(250, 20);
			this.textBoxUID.TabIndex = 10;
			// 
			// labelPWD
			// 
			this.labelPWD.Location = new System.Drawing.Point(12, 171);
			this.labelPWD.Name = "labelPWD";
			this.labelPWD.Size = new System.Drawing.Size(100, 20);
			this.labelPWD.TabIndex = 11;
			this.labelPWD.Text = "Password:";
			// 
			// textBoxPWD
			// 
			this.textBoxPWD.PasswordChar = '*';
			this.textBoxPWD.Location = new System.Drawing.Point(120, 168);
			this.textBoxPWD.Name = "textBoxPWD";
			this.textBoxPWD.Size = new System.Drawing.Size(250, 20);
			this.textBoxPWD.TabIndex = 12;
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Location = new System.Drawing.Point(214, 204);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(295, 204);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormSMTP
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 240);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.textBoxServer);
			this.Controls.Add(this.labelPort);
			this.Controls.Add(this.numericPort);
			this.Controls.Add(this.labelFrom);
			this.Controls.Add(this.textBoxFrom);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.textBoxTo);
			this.Controls.Add(this.checkBoxCredentials);
			this.Controls.Add(this.labelUID);
			this.Controls.Add(this.textBoxUID);
			this.Controls.Add(this.labelPWD);
			this.Controls.Add(this.textBoxPWD);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSMTP";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SMTP Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
