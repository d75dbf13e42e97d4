/*
 * Shows the stored server aliases in a two-column grid and, on OK, saves the edited rows back as a
 * freshly built table; Cancel closes without saving.
 */
using System;
using System.Windows.Forms;

namespace Alravio.UI
{
	/// <summary>
	/// Names to show for servers: one alias per server name.
	/// </summary>
	public class ServerAliases : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dataGridViewAliases;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public ServerAliases()
		{
			// The grid and its Server and Alias columns exist only after this call, so rows can be
			// added only afterwards.
			InitializeComponent();
			foreach (System.Collections.DictionaryEntry de in Configuration.ServerAliases.Aliases)
				dataGridViewAliases.Rows.Add(de.Key, de.Value);
		}

		/// <summary>
		/// Rows without a server name are left out.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			System.Collections.Hashtable aliases = new System.Collections.Hashtable();
			foreach (DataGridViewRow row in dataGridViewAliases.Rows)
			{
				string server = Convert.ToString(row.Cells[0].Value).Trim();
				// Names are lowercased, so servers that differ only in case share one key and the
				// lower row wins.
				if (server != "") aliases[server.ToLower()] = Convert.ToString(row.Cells[1].Value);
			}
			Configuration.ServerAliases.Aliases = aliases;
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.dataGridViewAliases = new System.Windows.Forms.DataGridView();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dataGridViewAliases
			// 
			this.dataGridViewAliases.Columns.Add("Server", "Server");
			this.dataGridViewAliases.Columns.Add("Alias", "Alias");
			this.dataGridViewAliases.Location = new System.Drawing.Point(12, 12);
			this.dataGridViewAliases.Name = "dataGridViewAliases";
			this.dataGridViewAliases.Size = new System.Drawing.Size(360, 190);
			this.dataGridViewAliases.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Location = new System.Drawing.Point(216, 214);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(297, 214);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// ServerAliases
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 250);
			this.Controls.Add(this.dataGridViewAliases);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ServerAliases";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Server Aliases";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
