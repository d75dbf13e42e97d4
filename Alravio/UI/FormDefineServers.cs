using System;
using System.Windows.Forms;
using Alravio.Configuration;

namespace Alravio.UI
{
	/// <summary>
	/// The registered database servers: add one, or delete one that no listener uses.
	/// </summary>
	public class FormDefineServers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxServers;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Runs parallel to the list box: item i shows _servers[i]. LoadServers always rebuilds
		/// both together.
		/// </summary>
		private System.Collections.Generic.List<PredefinedServers.ServerDef> _servers;

		public FormDefineServers()
		{
			InitializeComponent();
			LoadServers();
		}

		private void LoadServers()
		{
			_servers = PredefinedServers.RegisteredServers;
			listBoxServers.Items.Clear();
			foreach (PredefinedServers.ServerDef def in _servers)
				listBoxServers.Items.Add(def.ServerName + (def.IsSSPI ? " (Windows authentication)" : " (" + def.UID + ")"));
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			FormAddServer f = new FormAddServer();
			// The list is reloaded only when the dialog reports that a server was stored.
			if (f.ShowDialog(this) == DialogResult.OK) LoadServers();
		}

		/// <summary>
		/// A server that a listener uses is not deleted; the reason is shown.
		/// </summary>
		private void buttonDelete_Click(object sender, EventArgs e)
		{
			if (listBoxServers.SelectedIndex < 0) return;
			try
			{
				// The selected index is valid for _servers because both were filled by the same
				// LoadServers call.
				PredefinedServers.Delete(_servers[listBoxServers.SelectedIndex].Guid);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Reloaded even after a refused delete, so the list always matches what is stored.
			LoadServers();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listBoxServers = new System.Windows.Forms.ListBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxServers
			// 
			this.listBoxServers.Location = new System.Drawing.Point(12, 12);
			this.listBoxServers.Name = "listBoxServers";
			this.listBoxServers.Size = new System.Drawing.Size(279, 225);
			this.listBoxServers.TabIndex = 0;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			this.buttonAdd.Location = new System.Drawing.Point(297, 12);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "Add...";
			// 
			// buttonDelete
			// 
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			this.buttonDelete.Location = new System.Drawing.Point(297, 41);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(75, 23);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.Text = "Delete";
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(297, 214);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			// 
			// FormDefineServers
			// 
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(384, 250);
			this.Controls.Add(this.listBoxServers);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDefineServers";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Database Servers";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
