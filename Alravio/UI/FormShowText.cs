using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	/// <summary>
	/// Shows the full text of an event.
	/// </summary>
	public class FormShowText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxText;

		public FormShowText(string text)
		{
			InitializeComponent();
			textBoxText.Text = text;
			// Clears the selection and puts the caret at the start, so the text does not open
			// highlighted.
			textBoxText.Select(0, 0);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBoxText
			// 
			this.textBoxText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxText.Multiline = true;
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.ReadOnly = true;
			this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			// 
			// FormShowText
			// 
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.textBoxText);
			this.Name = "FormShowText";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Event Text";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
