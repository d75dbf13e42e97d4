using System;
using System.Windows.Forms;
using Alravio.Configuration;

namespace Alravio.UI
{
	/// <summary>
	/// Registers a database server with its login, for listeners to use.
	/// </summary>
	public class FormAddServer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.TextBox textBoxServer;
		private System.Windows.Forms.CheckBox checkBoxSSPI;
		private System.Windows.Forms.Label labelUID;
		private System.Windows.Forms.TextBox textBoxUID;
		private System.Windows.Forms.Label labelPWD;
		private System.Windows.Forms.TextBox textBoxPWD;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FormAddServer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A missing server name is reported and the dialog stays open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			PredefinedServers.ServerDef def = new PredefinedServers.ServerDef();
			def.ServerName = textBoxServer.Text;
			def.IsSSPI = checkBoxSSPI.Checked;
			// With Windows authentication, the login and password are stored empty, whatever text
			// the boxes still hold.
			def.UID = checkBoxSSPI.Checked ? "" : textBoxUID.Text;
			def.PWD = checkBoxSSPI.Checked ? "" : textBoxPWD.Text;
			try
			{
				PredefinedServers.Add(def);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The result is set only after Add succeeds, so the calling form reloads its list only
			// for a stored server.
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelServer = new System.Windows.Forms.Label();
			this.textBoxServer = new System.Windows.Forms.TextBox();
			this.checkBoxSSPI = new System.Windows.Forms.CheckBox();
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
			this.labelServer.Text = "Server:";
			// 
			// textBoxServer
			// 
			this.textBoxServer.Location = new System.Drawing.Point(120, 12);
			this.textBoxServer.Name = "textBoxServer";
			this.textBoxServer.Size = new System.Drawing.Size(250, 20);
			this.textBoxServer.TabIndex = 1;
			// 
			// checkBoxSSPI
			// 
			this.checkBoxSSPI.Location = new System.Drawing.Point(120, 38);
			this.checkBoxSSPI.Name = "checkBoxSSPI";
			this.checkBoxSSPI.Size = new System.Drawing.Size(250, 20);
			this.checkBoxSSPI.TabIndex = 2;
			this.checkBoxSSPI.Text = "Windows authentication";
			// 
			// labelUID
			// 
			this.labelUID.Location = new System.Drawing.Point(12, 67);
			this.labelUID.Name = "labelUID";
			this.labelUID.Size = new System.Drawing.Size(100, 20);
			this.labelUID.TabIndex = 3;
			this.labelUID.Text = "Login:";
			// 
			// textBoxUID
			// 
			this.textBoxUID.Location = new System.Drawing.Point(120, 64);
			this.textBoxUID.Name = "textBoxUID";
			this.textBoxUID.Size = new System.Drawing.Size(250, 20);
			this.textBoxUID.TabIndex = 4;
			// 
			// labelPWD
			// 
			this.labelPWD.Location = new System.Drawing.Point(12, 93);
			this.labelPWD.Name = "labelPWD";
			this.labelPWD.Size = new System.Drawing.Size(100, 20);
			this.labelPWD.TabIndex = 5;
			this.labelPWD.Text = "Password:";
			// 
			// textBoxPWD
			// 
			this.textBoxPWD.PasswordChar = '*';
			this.textBoxPWD.Location = new System.Drawing.Point(120, 90);
			this.textBoxPWD.Name = "textBoxPWD";
			this.textBoxPWD.Size = new System.Drawing.Size(250, 20);
			this.textBoxPWD.TabIndex = 6;
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Location = new System.Drawing.Point(214, 125);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(295, 125);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormAddServer
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 160);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.textBoxServer);
			this.Controls.Add(this.checkBoxSSPI);
			this.Controls.Add(this.labelUID);
			this.Controls.Add(this.textBoxUID);
			this.Controls.Add(this.labelPWD);
			this.Controls.Add(this.textBoxPWD);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAddServer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register Database Server";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
