namespace CLFServer
{
	partial class Form1 {

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.textBoxLog = new System.Windows.Forms.TextBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItemConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.adapterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hideOnOpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.comissioningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.torch1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.torch2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.torch3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.torch4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIconSysTray = new System.Windows.Forms.NotifyIcon(this.components);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageLog = new System.Windows.Forms.TabPage();
			this.tabPageCommissioning = new System.Windows.Forms.TabPage();
			this.buttonLoadSND = new System.Windows.Forms.Button();
			this.buttonRestartServer = new System.Windows.Forms.Button();
			this.buttonCreateSND = new System.Windows.Forms.Button();
			this.dataGridViewTorchGroup = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewFoundItems = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PairedMAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonTorch4 = new System.Windows.Forms.RadioButton();
			this.radioButtonTorch3 = new System.Windows.Forms.RadioButton();
			this.radioButtonTorch2 = new System.Windows.Forms.RadioButton();
			this.radioButtonTorch1 = new System.Windows.Forms.RadioButton();
			this.buttonEngageDiscovery = new System.Windows.Forms.Button();
			this.buttonDeleteSND = new System.Windows.Forms.Button();
			this.menuStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageLog.SuspendLayout();
			this.tabPageCommissioning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTorchGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFoundItems)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxLog
			// 
			this.textBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
			this.textBoxLog.Font = new System.Drawing.Font("Courier New", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxLog.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.textBoxLog.Location = new System.Drawing.Point(6, 6);
			this.textBoxLog.Multiline = true;
			this.textBoxLog.Name = "textBoxLog";
			this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxLog.Size = new System.Drawing.Size(961, 630);
			this.textBoxLog.TabIndex = 0;
			this.textBoxLog.WordWrap = false;
			this.textBoxLog.DoubleClick += new System.EventHandler(this.textBoxLog_DoubleClick);
			this.textBoxLog.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxLog_KeyUp);
			// 
			// menuStrip1
			// 
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemConfig,
            this.toolStripMenuItem1});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1002, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// toolStripMenuItemConfig
			// 
			this.toolStripMenuItemConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adapterToolStripMenuItem,
            this.hideOnOpToolStripMenuItem,
            this.comissioningToolStripMenuItem});
			this.toolStripMenuItemConfig.Name = "toolStripMenuItemConfig";
			this.toolStripMenuItemConfig.Size = new System.Drawing.Size(93, 20);
			this.toolStripMenuItemConfig.Text = "Configuration";
			// 
			// adapterToolStripMenuItem
			// 
			this.adapterToolStripMenuItem.Name = "adapterToolStripMenuItem";
			this.adapterToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.adapterToolStripMenuItem.Text = "Adapter";
			this.adapterToolStripMenuItem.Click += new System.EventHandler(this.adapterToolStripMenuItem_Click);
			// 
			// hideOnOpToolStripMenuItem
			// 
			this.hideOnOpToolStripMenuItem.Checked = true;
			this.hideOnOpToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.hideOnOpToolStripMenuItem.Name = "hideOnOpToolStripMenuItem";
			this.hideOnOpToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.hideOnOpToolStripMenuItem.Text = "Hide On Operational";
			this.hideOnOpToolStripMenuItem.Click += new System.EventHandler(this.hideOnOpToolStripMenuItem_Click);
			// 
			// comissioningToolStripMenuItem
			// 
			this.comissioningToolStripMenuItem.Name = "comissioningToolStripMenuItem";
			this.comissioningToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
			this.comissioningToolStripMenuItem.Text = "Comissioning";
			this.comissioningToolStripMenuItem.Click += new System.EventHandler(this.comissioningToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.torch1ToolStripMenuItem,
            this.torch2ToolStripMenuItem,
            this.torch3ToolStripMenuItem,
            this.torch4ToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(59, 20);
			this.toolStripMenuItem1.Text = "Torches";
			// 
			// torch1ToolStripMenuItem
			// 
			this.torch1ToolStripMenuItem.Name = "torch1ToolStripMenuItem";
			this.torch1ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.torch1ToolStripMenuItem.Text = "Torch 1";
			// 
			// torch2ToolStripMenuItem
			// 
			this.torch2ToolStripMenuItem.Name = "torch2ToolStripMenuItem";
			this.torch2ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.torch2ToolStripMenuItem.Text = "Torch 2";
			// 
			// torch3ToolStripMenuItem
			// 
			this.torch3ToolStripMenuItem.Name = "torch3ToolStripMenuItem";
			this.torch3ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.torch3ToolStripMenuItem.Text = "Torch 3";
			// 
			// torch4ToolStripMenuItem
			// 
			this.torch4ToolStripMenuItem.Name = "torch4ToolStripMenuItem";
			this.torch4ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
			this.torch4ToolStripMenuItem.Text = "Torch 4";
			// 
			// notifyIconSysTray
			// 
			this.notifyIconSysTray.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconSysTray.Icon")));
			this.notifyIconSysTray.Text = "CutLinc Server";
			this.notifyIconSysTray.Visible = true;
			this.notifyIconSysTray.Click += new System.EventHandler(this.notifyIconSysTray_MouseDoubleClick);
			this.notifyIconSysTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconSysTray_MouseDoubleClick);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tabPageLog);
			this.tabControl1.Controls.Add(this.tabPageCommissioning);
			this.tabControl1.ItemSize = new System.Drawing.Size(1, 1);
			this.tabControl1.Location = new System.Drawing.Point(12, 41);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(978, 651);
			this.tabControl1.TabIndex = 2;
			// 
			// tabPageLog
			// 
			this.tabPageLog.Controls.Add(this.textBoxLog);
			this.tabPageLog.Location = new System.Drawing.Point(4, 5);
			this.tabPageLog.Name = "tabPageLog";
			this.tabPageLog.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageLog.Size = new System.Drawing.Size(970, 642);
			this.tabPageLog.TabIndex = 0;
			this.tabPageLog.Text = "Log";
			this.tabPageLog.UseVisualStyleBackColor = true;
			// 
			// tabPageCommissioning
			// 
			this.tabPageCommissioning.BackColor = System.Drawing.Color.DimGray;
			this.tabPageCommissioning.Controls.Add(this.buttonLoadSND);
			this.tabPageCommissioning.Controls.Add(this.buttonRestartServer);
			this.tabPageCommissioning.Controls.Add(this.buttonCreateSND);
			this.tabPageCommissioning.Controls.Add(this.dataGridViewTorchGroup);
			this.tabPageCommissioning.Controls.Add(this.dataGridViewFoundItems);
			this.tabPageCommissioning.Controls.Add(this.groupBox1);
			this.tabPageCommissioning.Controls.Add(this.buttonEngageDiscovery);
			this.tabPageCommissioning.Controls.Add(this.buttonDeleteSND);
			this.tabPageCommissioning.Location = new System.Drawing.Point(4, 5);
			this.tabPageCommissioning.Name = "tabPageCommissioning";
			this.tabPageCommissioning.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageCommissioning.Size = new System.Drawing.Size(970, 642);
			this.tabPageCommissioning.TabIndex = 1;
			this.tabPageCommissioning.Text = "Commissioning";
			// 
			// buttonLoadSND
			// 
			this.buttonLoadSND.BackColor = System.Drawing.Color.Black;
			this.buttonLoadSND.Location = new System.Drawing.Point(6, 65);
			this.buttonLoadSND.Name = "buttonLoadSND";
			this.buttonLoadSND.Size = new System.Drawing.Size(209, 49);
			this.buttonLoadSND.TabIndex = 10;
			this.buttonLoadSND.Text = "Load";
			this.buttonLoadSND.UseVisualStyleBackColor = false;
			this.buttonLoadSND.Click += new System.EventHandler(this.buttonLoadSND_Click);
			// 
			// buttonRestartServer
			// 
			this.buttonRestartServer.BackColor = System.Drawing.Color.Black;
			this.buttonRestartServer.Location = new System.Drawing.Point(221, 65);
			this.buttonRestartServer.Name = "buttonRestartServer";
			this.buttonRestartServer.Size = new System.Drawing.Size(209, 49);
			this.buttonRestartServer.TabIndex = 9;
			this.buttonRestartServer.Text = "Finished  (Restart)";
			this.buttonRestartServer.UseVisualStyleBackColor = false;
			this.buttonRestartServer.Click += new System.EventHandler(this.buttonRestartServer_Click);
			// 
			// buttonCreateSND
			// 
			this.buttonCreateSND.BackColor = System.Drawing.Color.Black;
			this.buttonCreateSND.Location = new System.Drawing.Point(6, 124);
			this.buttonCreateSND.Name = "buttonCreateSND";
			this.buttonCreateSND.Size = new System.Drawing.Size(209, 49);
			this.buttonCreateSND.TabIndex = 8;
			this.buttonCreateSND.Text = "Save";
			this.buttonCreateSND.UseVisualStyleBackColor = false;
			this.buttonCreateSND.Click += new System.EventHandler(this.buttonCreateSND_Click);
			// 
			// dataGridViewTorchGroup
			// 
			this.dataGridViewTorchGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.dataGridViewTorchGroup.BackgroundColor = System.Drawing.Color.Black;
			this.dataGridViewTorchGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewTorchGroup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
			this.dataGridViewTorchGroup.GridColor = System.Drawing.Color.DarkGray;
			this.dataGridViewTorchGroup.Location = new System.Drawing.Point(6, 244);
			this.dataGridViewTorchGroup.Name = "dataGridViewTorchGroup";
			this.dataGridViewTorchGroup.RowTemplate.Height = 24;
			this.dataGridViewTorchGroup.Size = new System.Drawing.Size(424, 362);
			this.dataGridViewTorchGroup.TabIndex = 7;
			this.dataGridViewTorchGroup.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTorchGroup_CellClick);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "Device";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.HeaderText = "MAC";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.Width = 200;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.HeaderText = "Column3";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.Visible = false;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.HeaderText = "Paired";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.Visible = false;
			// 
			// dataGridViewFoundItems
			// 
			this.dataGridViewFoundItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewFoundItems.BackgroundColor = System.Drawing.Color.Black;
			this.dataGridViewFoundItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewFoundItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.PairedMAC});
			this.dataGridViewFoundItems.GridColor = System.Drawing.Color.DarkGray;
			this.dataGridViewFoundItems.Location = new System.Drawing.Point(436, 6);
			this.dataGridViewFoundItems.Name = "dataGridViewFoundItems";
			this.dataGridViewFoundItems.RowTemplate.Height = 24;
			this.dataGridViewFoundItems.Size = new System.Drawing.Size(528, 600);
			this.dataGridViewFoundItems.TabIndex = 6;
			this.dataGridViewFoundItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFoundItems_CellClick);
			this.dataGridViewFoundItems.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewFoundItems_RowHeaderMouseClick);
			// 
			// Column1
			// 
			this.Column1.HeaderText = "Device";
			this.Column1.Name = "Column1";
			// 
			// Column2
			// 
			this.Column2.HeaderText = "MAC";
			this.Column2.Name = "Column2";
			this.Column2.Width = 175;
			// 
			// Column3
			// 
			this.Column3.HeaderText = "";
			this.Column3.Name = "Column3";
			this.Column3.Visible = false;
			// 
			// PairedMAC
			// 
			this.PairedMAC.HeaderText = "Paired";
			this.PairedMAC.Name = "PairedMAC";
			this.PairedMAC.Width = 175;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonTorch4);
			this.groupBox1.Controls.Add(this.radioButtonTorch3);
			this.groupBox1.Controls.Add(this.radioButtonTorch2);
			this.groupBox1.Controls.Add(this.radioButtonTorch1);
			this.groupBox1.Location = new System.Drawing.Point(6, 183);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(420, 49);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Torches";
			// 
			// radioButtonTorch4
			// 
			this.radioButtonTorch4.AutoSize = true;
			this.radioButtonTorch4.ForeColor = System.Drawing.Color.Black;
			this.radioButtonTorch4.Location = new System.Drawing.Point(300, 16);
			this.radioButtonTorch4.Name = "radioButtonTorch4";
			this.radioButtonTorch4.Size = new System.Drawing.Size(36, 24);
			this.radioButtonTorch4.TabIndex = 5;
			this.radioButtonTorch4.Text = "4";
			this.radioButtonTorch4.UseVisualStyleBackColor = true;
			this.radioButtonTorch4.CheckedChanged += new System.EventHandler(this.radioButtonTorch1_CheckedChanged);
			// 
			// radioButtonTorch3
			// 
			this.radioButtonTorch3.AutoSize = true;
			this.radioButtonTorch3.ForeColor = System.Drawing.Color.Black;
			this.radioButtonTorch3.Location = new System.Drawing.Point(231, 16);
			this.radioButtonTorch3.Name = "radioButtonTorch3";
			this.radioButtonTorch3.Size = new System.Drawing.Size(36, 24);
			this.radioButtonTorch3.TabIndex = 4;
			this.radioButtonTorch3.Text = "3";
			this.radioButtonTorch3.UseVisualStyleBackColor = true;
			this.radioButtonTorch3.CheckedChanged += new System.EventHandler(this.radioButtonTorch1_CheckedChanged);
			// 
			// radioButtonTorch2
			// 
			this.radioButtonTorch2.AutoSize = true;
			this.radioButtonTorch2.ForeColor = System.Drawing.Color.Black;
			this.radioButtonTorch2.Location = new System.Drawing.Point(162, 16);
			this.radioButtonTorch2.Name = "radioButtonTorch2";
			this.radioButtonTorch2.Size = new System.Drawing.Size(36, 24);
			this.radioButtonTorch2.TabIndex = 3;
			this.radioButtonTorch2.Text = "2";
			this.radioButtonTorch2.UseVisualStyleBackColor = true;
			this.radioButtonTorch2.CheckedChanged += new System.EventHandler(this.radioButtonTorch1_CheckedChanged);
			// 
			// radioButtonTorch1
			// 
			this.radioButtonTorch1.AutoSize = true;
			this.radioButtonTorch1.Checked = true;
			this.radioButtonTorch1.ForeColor = System.Drawing.Color.Black;
			this.radioButtonTorch1.Location = new System.Drawing.Point(93, 16);
			this.radioButtonTorch1.Name = "radioButtonTorch1";
			this.radioButtonTorch1.Size = new System.Drawing.Size(36, 24);
			this.radioButtonTorch1.TabIndex = 2;
			this.radioButtonTorch1.TabStop = true;
			this.radioButtonTorch1.Text = "1";
			this.radioButtonTorch1.UseVisualStyleBackColor = true;
			this.radioButtonTorch1.CheckedChanged += new System.EventHandler(this.radioButtonTorch1_CheckedChanged);
			// 
			// buttonEngageDiscovery
			// 
			this.buttonEngageDiscovery.BackColor = System.Drawing.Color.Black;
			this.buttonEngageDiscovery.Location = new System.Drawing.Point(221, 6);
			this.buttonEngageDiscovery.Name = "buttonEngageDiscovery";
			this.buttonEngageDiscovery.Size = new System.Drawing.Size(209, 49);
			this.buttonEngageDiscovery.TabIndex = 1;
			this.buttonEngageDiscovery.Text = "Begin Discovery";
			this.buttonEngageDiscovery.UseVisualStyleBackColor = false;
			this.buttonEngageDiscovery.Click += new System.EventHandler(this.buttonEngageDiscovery_Click);
			// 
			// buttonDeleteSND
			// 
			this.buttonDeleteSND.BackColor = System.Drawing.Color.Black;
			this.buttonDeleteSND.Location = new System.Drawing.Point(6, 6);
			this.buttonDeleteSND.Name = "buttonDeleteSND";
			this.buttonDeleteSND.Size = new System.Drawing.Size(209, 49);
			this.buttonDeleteSND.TabIndex = 0;
			this.buttonDeleteSND.Text = "Reset (delete)";
			this.buttonDeleteSND.UseVisualStyleBackColor = false;
			this.buttonDeleteSND.Click += new System.EventHandler(this.buttonDeleteSND_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(1002, 703);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.menuStrip1);
			this.Font = new System.Drawing.Font("Franklin Gothic Medium", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CLFServer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPageLog.ResumeLayout(false);
			this.tabPageLog.PerformLayout();
			this.tabPageCommissioning.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTorchGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFoundItems)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.TextBox textBoxLog;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemConfig;
		private System.Windows.Forms.ToolStripMenuItem adapterToolStripMenuItem;
		private System.Windows.Forms.NotifyIcon notifyIconSysTray;
		private System.Windows.Forms.ToolStripMenuItem hideOnOpToolStripMenuItem;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageLog;
		private System.Windows.Forms.TabPage tabPageCommissioning;
		private System.Windows.Forms.ToolStripMenuItem comissioningToolStripMenuItem;
		private System.Windows.Forms.Button buttonDeleteSND;
		private System.Windows.Forms.Button buttonEngageDiscovery;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonTorch4;
		private System.Windows.Forms.RadioButton radioButtonTorch3;
		private System.Windows.Forms.RadioButton radioButtonTorch2;
		private System.Windows.Forms.RadioButton radioButtonTorch1;
		private System.Windows.Forms.DataGridView dataGridViewFoundItems;
		private System.Windows.Forms.DataGridView dataGridViewTorchGroup;
		private System.Windows.Forms.Button buttonRestartServer;
		private System.Windows.Forms.Button buttonCreateSND;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
		private System.Windows.Forms.DataGridViewTextBoxColumn PairedMAC;
		private System.Windows.Forms.Button buttonLoadSND;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem torch1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem torch2ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem torch3ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem torch4ToolStripMenuItem;
    }
}
