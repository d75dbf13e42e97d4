using System;
using System.Windows.Forms;
using Alravio.Configuration;

namespace Alravio.UI
{
	/// <summary>
	/// Traces left running on a server while the service is not running: kill the chosen one.
	/// </summary>
	public class RunningTraces : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxTraces;
		private System.Windows.Forms.Button buttonKill;
		private System.Windows.Forms.Button buttonClose;

		public RunningTraces()
		{
			InitializeComponent();
			listBoxTraces.Items.AddRange(RunawayTraces.List);
		}

		/// <summary>
		/// An entry is "server|trace id|listener ID"; its value is the trace's guid.
		/// </summary>
		private void buttonKill_Click(object sender, EventArgs e)
		{
			if (listBoxTraces.SelectedItem == null) return;
			string name = (string)listBoxTraces.SelectedItem;
			// An entry needs at least three '|'-separated parts. A shorter entry, or a trace id
			// that is not a number, throws inside the try and only shows the error box.
			string[] parts = name.Split('|');
			try
			{
				Alravio.Listener.Listener l = Storage.GetListenerManagerFromConfig().GetListener(parts[2]);
				l.KillTrace(Convert.ToInt32(parts[1]), (string)Alravio.Util.Registry.GetFromRegistry(name, "Running"));
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The list is reloaded after a failure too, so it always shows RunawayTraces.List as
			// it is now.
			listBoxTraces.Items.Clear();
			listBoxTraces.Items.AddRange(RunawayTraces.List);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listBoxTraces = new System.Windows.Forms.ListBox();
			this.buttonKill = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxTraces
			// 
			this.listBoxTraces.Location = new System.Drawing.Point(12, 12);
			this.listBoxTraces.Name = "listBoxTraces";
			this.listBoxTraces.Size = new System.Drawing.Size(379, 225);
			this.listBoxTraces.TabIndex = 0;
			// 
			// buttonKill
			// 
			this.buttonKill.Click += new System.EventHandler(this.buttonKill_Click);
			this.buttonKill.Location = new System.Drawing.Point(397, 12);
			this.buttonKill.Name = "buttonKill";
			this.buttonKill.Size = new System.Drawing.Size(75, 23);
			this.buttonKill.TabIndex = 1;
			this.buttonKill.Text = "Kill Trace";
			// 
			// buttonClose
			// 
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.buttonClose.Location = new System.Drawing.Point(397, 214);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = "Close";
			// 
			// RunningTraces
			// 
			this.ClientSize = new System.Drawing.Size(484, 250);
			this.Controls.Add(this.listBoxTraces);
			this.Controls.Add(this.buttonKill);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RunningTraces";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Running Traces";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
