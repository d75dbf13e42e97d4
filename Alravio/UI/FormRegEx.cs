using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	/// <summary>
	/// Adds or edits one regular expression of a listener's text filter.
	/// </summary>
	public class FormRegEx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelRegEx;
		private System.Windows.Forms.TextBox textBoxRegEx;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public FormRegEx()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fills the box in advance when an existing expression is being edited.
		/// </summary>
		public FormRegEx(string regEx)
		{
			InitializeComponent();
			textBoxRegEx.Text = regEx;
		}

		/// <summary>
		/// Returns the text exactly as typed. Nothing here checks that it is a valid regular
		/// expression.
		/// </summary>
		public string RegEx
		{
			get { return textBoxRegEx.Text; }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelRegEx = new System.Windows.Forms.Label();
			this.textBoxRegEx = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelRegEx
			// 
			this.labelRegEx.Location = new System.Drawing.Point(12, 15);
			this.labelRegEx.Name = "labelRegEx";
			this.labelRegEx.Size = new System.Drawing.Size(120, 20);
			this.labelRegEx.Text = "Regular expression:";
			// 
			// textBoxRegEx
			// 
			this.textBoxRegEx.Location = new System.Drawing.Point(135, 12);
			this.textBoxRegEx.Name = "textBoxRegEx";
			this.textBoxRegEx.Size = new System.Drawing.Size(337, 20);
			this.textBoxRegEx.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(316, 45);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(397, 45);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormRegEx
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(484, 80);
			this.Controls.Add(this.labelRegEx);
			this.Controls.Add(this.textBoxRegEx);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormRegEx";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Regular Expression";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
