using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	/// <summary>
	/// Edits a list as free text, one entry per line.
	/// </summary>
	public class FreeTextEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxText;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FreeTextEdit(string text)
		{
			InitializeComponent();
			textBoxText.Text = text;
		}

		/// <summary>
		/// Returns the edits even after Cancel, so read it only when the dialog returned OK.
		/// </summary>
		public string NewValue
		{
			get { return textBoxText.Text; }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxText
			// 
			this.textBoxText.Location = new System.Drawing.Point(12, 12);
			this.textBoxText.AcceptsReturn = true;
			this.textBoxText.Multiline = true;
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxText.Size = new System.Drawing.Size(460, 300);
			this.textBoxText.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(316, 324);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(397, 324);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// FreeTextEdit
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(484, 359);
			this.Controls.Add(this.textBoxText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FreeTextEdit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Regular Expressions";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
