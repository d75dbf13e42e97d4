using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	/// <summary>
	/// The logo image that the reports use.
	/// </summary>
	public class Logo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelPath;
		private System.Windows.Forms.TextBox textBoxPath;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public Logo()
		{
			InitializeComponent();
			textBoxPath.Text = Configuration.Logo.LogoPath;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Images|*.bmp;*.gif;*.jpg;*.png|All files|*.*";
			// A cancelled browse keeps the path already in the box.
			if (dlg.ShowDialog(this) == DialogResult.OK) textBoxPath.Text = dlg.FileName;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Stored as typed, with no check that the file exists; the reports skip a logo whose
			// file is missing.
			Configuration.Logo.LogoPath = textBoxPath.Text;
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelPath = new System.Windows.Forms.Label();
			this.textBoxPath = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPath
			// 
			this.labelPath.Location = new System.Drawing.Point(12, 15);
			this.labelPath.Name = "labelPath";
			this.labelPath.Size = new System.Drawing.Size(100, 20);
			this.labelPath.TabIndex = 0;
			this.labelPath.Text = "Logo file:";
			// 
			// textBoxPath
			// 
			this.textBoxPath.Location = new System.Drawing.Point(120, 12);
			this.textBoxPath.Name = "textBoxPath";
			this.textBoxPath.Size = new System.Drawing.Size(220, 20);
			this.textBoxPath.TabIndex = 1;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			this.buttonBrowse.Location = new System.Drawing.Point(345, 11);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(27, 23);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "...";
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Location = new System.Drawing.Point(214, 45);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(295, 45);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// Logo
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 80);
			this.Controls.Add(this.labelPath);
			this.Controls.Add(this.textBoxPath);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Logo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Logo";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
