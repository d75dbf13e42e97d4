using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	/// <summary>
	/// Edits a filter cell's ';'-separated values, one value per line.
	/// </summary>
	public class QuickEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxValues;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public QuickEdit(string values)
		{
			InitializeComponent();
			// Null reads as empty, and empty entries are dropped, so "a;;b" shows two lines.
			textBoxValues.Lines = (values ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// The non-empty lines joined with ';'.
		/// </summary>
		public string Values
		{
			// Lines are trimmed and blank ones dropped: the lines " a ", "" and "b" give "a;b".
			get
			{
				string values = "";
				foreach (string line in textBoxValues.Lines)
					if (line.Trim() != "") values += ((values == "") ? "" : ";") + line.Trim();
				return values;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.textBoxValues = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxValues
			// 
			this.textBoxValues.AcceptsReturn = true;
			this.textBoxValues.Location = new System.Drawing.Point(12, 12);
			this.textBoxValues.Multiline = true;
			this.textBoxValues.Name = "textBoxValues";
			this.textBoxValues.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxValues.Size = new System.Drawing.Size(300, 250);
			this.textBoxValues.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(156, 274);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(237, 274);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// QuickEdit
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(324, 309);
			this.Controls.Add(this.textBoxValues);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuickEdit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Filter Values";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
