using System;
using System.Windows.Forms;
using Alravio.Configuration;

namespace Alravio.UI
{
	/// <summary>
	/// Asks for a licence key and stores it for the licence check to read.
	/// </summary>
	public class FormRegister : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelKey;
		private System.Windows.Forms.TextBox textBoxKey;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FormRegister()
		{
			InitializeComponent();
			textBoxKey.Text = Storage.LicenseKey;
		}

		/// <summary>
		/// OK has no DialogResult of its own, so this handler stores the key, then sets the result
		/// and closes.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Surrounding whitespace is dropped before storing. An empty box stores an empty key.
			Storage.LicenseKey = textBoxKey.Text.Trim();
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelKey = new System.Windows.Forms.Label();
			this.textBoxKey = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelKey
			// 
			this.labelKey.Location = new System.Drawing.Point(12, 15);
			this.labelKey.Name = "labelKey";
			this.labelKey.Size = new System.Drawing.Size(100, 20);
			this.labelKey.TabIndex = 0;
			this.labelKey.Text = "Licence key:";
			// 
			// textBoxKey
			// 
			this.textBoxKey.Location = new System.Drawing.Point(120, 12);
			this.textBoxKey.Name = "textBoxKey";
			this.textBoxKey.Size = new System.Drawing.Size(250, 20);
			this.textBoxKey.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Location = new System.Drawing.Point(214, 45);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(295, 45);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormRegister
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 80);
			this.Controls.Add(this.labelKey);
			this.Controls.Add(this.textBoxKey);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormRegister";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register Alravio Audit";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
