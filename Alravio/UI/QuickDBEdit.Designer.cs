namespace Alravio.UI
{
	partial class QuickDBEdit
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickDBEdit));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.checkedListBoxDB = new System.Windows.Forms.CheckedListBox();
			this.linkLabelSelectAll = new System.Windows.Forms.LinkLabel();
			this.linkLabelUnselectAll = new System.Windows.Forms.LinkLabel();
			this.linkLabelInvert = new System.Windows.Forms.LinkLabel();
			this.linkLabelAllSystem = new System.Windows.Forms.LinkLabel();
			this.linkLabelAllUser = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(236, 315);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(317, 315);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// checkedListBoxDB
			// 
			this.checkedListBoxDB.FormattingEnabled = true;
			this.checkedListBoxDB.Location = new System.Drawing.Point(12, 12);
			this.checkedListBoxDB.Name = "checkedListBoxDB";
			this.checkedListBoxDB.Size = new System.Drawing.Size(248, 289);
			this.checkedListBoxDB.TabIndex = 5;
			// 
			// linkLabelSelectAll
			// 
			this.linkLabelSelectAll.AutoSize = true;
			this.linkLabelSelectAll.Location = new System.Drawing.Point(266, 12);
			this.linkLabelSelectAll.Name = "linkLabelSelectAll";
			this.linkLabelSelectAll.Size = new System.Drawing.Size(51, 13);
			this.linkLabelSelectAll.TabIndex = 6;
			this.linkLabelSelectAll.TabStop = true;
			this.linkLabelSelectAll.Text = "Select All";
			this.linkLabelSelectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSelectAll_LinkClicked);
			// 
			// linkLabelUnselectAll
			// 
			this.linkLabelUnselectAll.AutoSize = true;
			this.linkLabelUnselectAll.Location = new System.Drawing.Point(266, 35);
			this.linkLabelUnselectAll.Name = "linkLabelUnselectAll";
			this.linkLabelUnselectAll.Size = new System.Drawing.Size(63, 13);
			this.linkLabelUnselectAll.TabIndex = 7;
			this.linkLabelUnselectAll.TabStop = true;
			this.linkLabelUnselectAll.Text = "Unselect All";
			this.linkLabelUnselectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUnselectAll_LinkClicked);
			// 
			// linkLabelInvert
			// 
			this.linkLabelInvert.AutoSize = true;
			this.linkLabelInvert.Location = new System.Drawing.Point(266, 118);
			this.linkLabelInvert.Name = "linkLabelInvert";
			this.linkLabelInvert.Size = new System.Drawing.Size(81, 13);
			this.linkLabelInvert.TabIndex = 8;
			this.linkLabelInvert.TabStop = true;
			this.linkLabelInvert.Text = "Invert Selection";
			this.linkLabelInvert.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelInvert_LinkClicked);
			// 
			// linkLabelAllSystem
			// 
			this.linkLabelAllSystem.AutoSize = true;
			this.linkLabelAllSystem.Location = new System.Drawing.Point(266, 62);
			this.linkLabelAllSystem.Name = "linkLabelAllSystem";
			this.linkLabelAllSystem.Size = new System.Drawing.Size(111, 13);
			this.linkLabelAllSystem.TabIndex = 9;
			this.linkLabelAllSystem.TabStop = true;
			this.linkLabelAllSystem.Text = "Select All System DBs";
			this.linkLabelAllSystem.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAllSystem_LinkClicked);
			// 
			// linkLabelAllUser
			// 
			this.linkLabelAllUser.AutoSize = true;
			this.linkLabelAllUser.Location = new System.Drawing.Point(266, 91);
			this.linkLabelAllUser.Name = "linkLabelAllUser";
			this.linkLabelAllUser.Size = new System.Drawing.Size(99, 13);
			this.linkLabelAllUser.TabIndex = 10;
			this.linkLabelAllUser.TabStop = true;
			this.linkLabelAllUser.Text = "Select All User DBs";
			this.linkLabelAllUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAllUser_LinkClicked);
			// 
			// panel1
			// 
			this.panel1.ForeColor = System.Drawing.SystemColors.Control;
			this.panel1.Location = new System.Drawing.Point(15, 307);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(377, 2);
			this.panel1.TabIndex = 11;
			// 
			// QuickDBEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(404, 347);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.linkLabelAllUser);
			this.Controls.Add(this.linkLabelAllSystem);
			this.Controls.Add(this.linkLabelInvert);
			this.Controls.Add(this.linkLabelUnselectAll);
			this.Controls.Add(this.linkLabelSelectAll);
			this.Controls.Add(this.checkedListBoxDB);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "QuickDBEdit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Quick DB Edit";
			this.Load += new System.EventHandler(this.QuickDBEdit_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckedListBox checkedListBoxDB;
		private System.Windows.Forms.LinkLabel linkLabelSelectAll;
		private System.Windows.Forms.LinkLabel linkLabelUnselectAll;
		private System.Windows.Forms.LinkLabel linkLabelInvert;
		private System.Windows.Forms.LinkLabel linkLabelAllSystem;
		private System.Windows.Forms.LinkLabel linkLabelAllUser;
		private System.Windows.Forms.Panel panel1;
	}

}
