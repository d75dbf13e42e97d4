/*
 * Lists a server's databases in a checkbox list, pre-checks those whose IDs appear in a
 * semicolon-separated input, and returns the checked IDs in the same format. The constructor
 * removes spaces from the input, looks up the server definition by guid, builds a connection
 * string from it, then calls LoadData to fill the list. The link labels change checks in bulk, and
 * callers read Values after OK sets the dialog result.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Alravio.Configuration;
using Alravio.UI;
using System.Data.SqlClient;
using System.Data;

namespace Alravio.UI
{
	public partial class QuickDBEdit : Form
	{
		string _vals = "";
		string _conn = "";
		public QuickDBEdit(string values, string guid)
		{
			InitializeComponent();
			// Removing spaces turns " 4; 7;" into "4;7;", so each ID later matches the plain
			// string form of a dbid.
			_vals = values.Trim().Replace(" ", "");

			PredefinedServers.ServerDef def = Alravio.Configuration.PredefinedServers.Get(guid);
			_conn = BuildListenerConnectionString(def);

			LoadData();
		}

		private string BuildListenerConnectionString(PredefinedServers.ServerDef def)
		{
			// Each part ends with a semicolon, and the definition's values are inserted as they
			// are.
			string connStr = "Data Source=" + def.ServerName + ";";
			connStr += " Connection Timeout=30;";

			if (def.IsSSPI)
				connStr += " Integrated Security=SSPI;";
			else
			{
				connStr += " UID=" + def.UID + ";";
				connStr += " PWD=" + def.PWD + ";";
			}

			connStr += "Application Name=" + Main.ApplicationNameWithPID + ";";
			return connStr;
		}


		public QuickDBEdit()
		{
			InitializeComponent();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Setting OK before closing tells the caller to read Values; closing any other way
			// gives a cancel result.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		internal string Values
		{
			get
			{
				// IDs come in list order, which is by name; checking 4 and 7 yields "4;7;", and
				// checking nothing yields an empty string.
				string s = "";
				foreach (DatabaseItem databaseItem in checkedListBoxDB.CheckedItems)
					s = s + databaseItem.DBID.ToString() + ";";

				return s;
			}
		}

		void LoadData()
		{
			try
			{
				// "4;7;" splits into "4", "7" and an empty entry, which matches no dbid.
				string[] selDbs = _vals.Split(';');

				ArrayList selDbList = new ArrayList();
				if (selDbs != null)
					foreach (string s in selDbs)
						selDbList.Add(s);

				SqlConnection conn = new SqlConnection(_conn);
				SqlCommand cmd = new SqlCommand();
				SqlDataReader dataReader = null;
				cmd.Connection = conn;
				cmd.CommandText = "SELECT dbid, name "
					+ " FROM master..sysdatabases (NOLOCK) ORDER BY name";
				conn.Open();
				// CloseConnection closes the connection together with the reader, which Load
				// closes after reading every row.
				dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
				DataTable dataTable = new DataTable();
				dataTable.Load(dataReader);

				foreach (DataRow row in dataTable.Rows)
				{
					DatabaseItem databaseItem = new DatabaseItem();
					databaseItem.Name = (string)row["name"];
					databaseItem.DBID = (short)row["dbid"];

					bool isChecked = false;
					// IDs are matched as text, so "07" in the input does not check dbid 7.
					if (selDbList.Contains(((short)row["dbid"]).ToString()))
						isChecked = true;

					checkedListBoxDB.Items.Add(databaseItem, isChecked);
				}
			}
			catch (Exception ex)
			{
				// On any error the message is shown and the rows added so far stay in the list.
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void QuickDBEdit_Load(object sender, EventArgs e)
		{

		}

		private void linkLabelSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			for (int i = 0; i < checkedListBoxDB.Items.Count; i++)
				checkedListBoxDB.SetItemChecked(i, true);
		}

		private void linkLabelUnselectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			for (int i = 0; i < checkedListBoxDB.Items.Count; i++)
				checkedListBoxDB.SetItemChecked(i, false);
		}


		private void linkLabelAllSystem_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// This replaces the current checks: IDs of 5 or less become checked and all others
			// unchecked.
			for (int i = 0; i < checkedListBoxDB.Items.Count; i++)
				checkedListBoxDB.SetItemChecked(
					i, ((DatabaseItem)checkedListBoxDB.Items[i]).DBID <= 5);
		}

		private void linkLabelAllUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			for (int i = 0; i < checkedListBoxDB.Items.Count; i++)
				checkedListBoxDB.SetItemChecked(
					i, ((DatabaseItem)checkedListBoxDB.Items[i]).DBID > 5);
		}

		private void linkLabelInvert_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Each step changes only item i, so every item's state is flipped.
			for (int i = 0; i < checkedListBoxDB.Items.Count; i++)
				checkedListBoxDB.SetItemChecked(
					i, !checkedListBoxDB.CheckedIndices.Contains(i));

		}

	}

	class DatabaseItem
	{
		internal string Name = "";
		internal short DBID = -1;

		/// <summary>
		/// The list box shows each item by this text.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
	}
}
