namespace Network_Setup
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.GroupBox groupBox2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.InstrumentSetupSlavesButton = new System.Windows.Forms.Button();
            this.InstrumentSetupMainButton = new System.Windows.Forms.Button();
            this.DetectSlavesButton = new System.Windows.Forms.Button();
            this.DetectMainButton = new System.Windows.Forms.Button();
            this.DiscoverLabel = new System.Windows.Forms.Label();
            this.CachePanel = new System.Windows.Forms.Panel();
            this.UpdateCacheButton = new System.Windows.Forms.Button();
            this.CacheTable = new System.Windows.Forms.TableLayoutPanel();
            this.LNETxCacheSettingsLabel = new System.Windows.Forms.Label();
            this.CachedValuesLabel = new System.Windows.Forms.Label();
            this.CacheMode = new System.Windows.Forms.ComboBox();
            this.ConnectToLNETxButton = new System.Windows.Forms.Button();
            this.WiFiPanel = new System.Windows.Forms.Panel();
            this.UpdateIPButton = new System.Windows.Forms.Button();
            this.UpdateMACButton = new System.Windows.Forms.Button();
            this.UpdateWiFiButton = new System.Windows.Forms.Button();
            this.WiFiTable = new System.Windows.Forms.TableLayoutPanel();
            this.WiFiName = new System.Windows.Forms.TextBox();
            this.NetworkSettingsLabel2 = new System.Windows.Forms.Label();
            this.NetworkSettingsLabel1 = new System.Windows.Forms.Label();
            this.NetworkSettingsPanelLabel = new System.Windows.Forms.Label();
            this.WiFiPassword = new System.Windows.Forms.TextBox();
            this.ExitButton = new System.Windows.Forms.Button();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.CacheToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.WiFiToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.LnetType = new System.Windows.Forms.ComboBox();
            this.UpdateLnetTypeButton = new System.Windows.Forms.Button();
            this.InstrumentDataView = new System.Windows.Forms.DataGridView();
            this.PropertiesView = new System.Windows.Forms.DataGridView();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.CachePanel.SuspendLayout();
            this.CacheTable.SuspendLayout();
            this.WiFiPanel.SuspendLayout();
            this.WiFiTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InstrumentDataView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PropertiesView)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.InstrumentSetupSlavesButton);
            groupBox1.Controls.Add(this.InstrumentSetupMainButton);
            groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            groupBox1.Location = new System.Drawing.Point(450, 375);
            groupBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            groupBox1.Size = new System.Drawing.Size(343, 84);
            groupBox1.TabIndex = 98;
            groupBox1.TabStop = false;
            groupBox1.Text = "Instrument Setup";
            // 
            // InstrumentSetupSlavesButton
            // 
            this.InstrumentSetupSlavesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InstrumentSetupSlavesButton.Location = new System.Drawing.Point(177, 26);
            this.InstrumentSetupSlavesButton.Name = "InstrumentSetupSlavesButton";
            this.InstrumentSetupSlavesButton.Size = new System.Drawing.Size(159, 37);
            this.InstrumentSetupSlavesButton.TabIndex = 96;
            this.InstrumentSetupSlavesButton.Text = "Slaves";
            this.InstrumentSetupSlavesButton.UseVisualStyleBackColor = true;
            this.InstrumentSetupSlavesButton.Click += new System.EventHandler(this.InstrumentSetupSlavesButton_Click);
            // 
            // InstrumentSetupMainButton
            // 
            this.InstrumentSetupMainButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InstrumentSetupMainButton.Location = new System.Drawing.Point(6, 26);
            this.InstrumentSetupMainButton.Name = "InstrumentSetupMainButton";
            this.InstrumentSetupMainButton.Size = new System.Drawing.Size(159, 37);
            this.InstrumentSetupMainButton.TabIndex = 11;
            this.InstrumentSetupMainButton.Text = "Main";
            this.InstrumentSetupMainButton.UseVisualStyleBackColor = true;
            this.InstrumentSetupMainButton.Click += new System.EventHandler(this.InstrumentSetupMainButton_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(55, 102);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(75, 15);
            label1.TabIndex = 99;
            label1.Text = "Gen 2 type";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.DetectSlavesButton);
            groupBox2.Controls.Add(this.DetectMainButton);
            groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            groupBox2.Location = new System.Drawing.Point(28, 375);
            groupBox2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            groupBox2.Size = new System.Drawing.Size(343, 84);
            groupBox2.TabIndex = 104;
            groupBox2.TabStop = false;
            groupBox2.Text = "Instrument Detect";
            // 
            // DetectSlavesButton
            // 
            this.DetectSlavesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetectSlavesButton.Location = new System.Drawing.Point(177, 26);
            this.DetectSlavesButton.Name = "DetectSlavesButton";
            this.DetectSlavesButton.Size = new System.Drawing.Size(159, 37);
            this.DetectSlavesButton.TabIndex = 97;
            this.DetectSlavesButton.Text = "Slaves";
            this.DetectSlavesButton.UseVisualStyleBackColor = true;
            this.DetectSlavesButton.Click += new System.EventHandler(this.DetectSlavesButton_Click);
            // 
            // DetectMainButton
            // 
            this.DetectMainButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetectMainButton.Location = new System.Drawing.Point(6, 26);
            this.DetectMainButton.Name = "DetectMainButton";
            this.DetectMainButton.Size = new System.Drawing.Size(159, 37);
            this.DetectMainButton.TabIndex = 102;
            this.DetectMainButton.Text = "Main";
            this.DetectMainButton.UseVisualStyleBackColor = true;
            this.DetectMainButton.Click += new System.EventHandler(this.DetectMainButton_Click);
            // 
            // DiscoverLabel
            // 
            this.DiscoverLabel.AutoSize = true;
            this.DiscoverLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiscoverLabel.Location = new System.Drawing.Point(174, 28);
            this.DiscoverLabel.Name = "DiscoverLabel";
            this.DiscoverLabel.Size = new System.Drawing.Size(426, 30);
            this.DiscoverLabel.TabIndex = 1;
            this.DiscoverLabel.Text = "Connect a Contoso device with a network board to a USB port on this computer.\r\nThen click the 'Connect' button to discover and configure the network board.";
            // 
            // CachePanel
            // 
            this.CachePanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CachePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CachePanel.Controls.Add(this.UpdateCacheButton);
            this.CachePanel.Controls.Add(this.CacheTable);
            this.CachePanel.Location = new System.Drawing.Point(394, 252);
            this.CachePanel.Name = "CachePanel";
            this.CachePanel.Size = new System.Drawing.Size(400, 115);
            this.CachePanel.TabIndex = 6;
            this.CachePanel.TabStop = true;
            // 
            // UpdateCacheButton
            // 
            this.UpdateCacheButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpdateCacheButton.Location = new System.Drawing.Point(106, 72);
            this.UpdateCacheButton.Name = "UpdateCacheButton";
            this.UpdateCacheButton.Size = new System.Drawing.Size(186, 37);
            this.UpdateCacheButton.TabIndex = 9;
            this.UpdateCacheButton.Text = "Update Cache Setting";
            this.CacheToolTip.SetToolTip(this.UpdateCacheButton, resources.GetString("UpdateCacheButton.ToolTip"));
            this.UpdateCacheButton.UseVisualStyleBackColor = true;
            this.UpdateCacheButton.Click += new System.EventHandler(this.UpdateCacheModeButton_Click);
            // 
            // CacheTable
            // 
            this.CacheTable.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CacheTable.ColumnCount = 2;
            this.CacheTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.90698F));
            this.CacheTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.09303F));
            this.CacheTable.Controls.Add(this.LNETxCacheSettingsLabel, 0, 0);
            this.CacheTable.Controls.Add(this.CachedValuesLabel, 0, 1);
            this.CacheTable.Controls.Add(this.CacheMode, 1, 1);
            this.CacheTable.Location = new System.Drawing.Point(5, 5);
            this.CacheTable.Name = "CacheTable";
            this.CacheTable.RowCount = 3;
            this.CacheTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.CacheTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.CacheTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.CacheTable.Size = new System.Drawing.Size(387, 65);
            this.CacheTable.TabIndex = 7;
            // 
            // LNETxCacheSettingsLabel
            // 
            this.LNETxCacheSettingsLabel.AutoSize = true;
            this.CacheTable.SetColumnSpan(this.LNETxCacheSettingsLabel, 2);
            this.LNETxCacheSettingsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LNETxCacheSettingsLabel.Location = new System.Drawing.Point(3, 0);
            this.LNETxCacheSettingsLabel.Name = "LNETxCacheSettingsLabel";
            this.LNETxCacheSettingsLabel.Size = new System.Drawing.Size(104, 16);
            this.LNETxCacheSettingsLabel.TabIndex = 8;
            this.LNETxCacheSettingsLabel.Text = "Cache Setting";
            // 
            // CachedValuesLabel
            // 
            this.CachedValuesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.CachedValuesLabel.AutoSize = true;
            this.CachedValuesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CachedValuesLabel.Location = new System.Drawing.Point(3, 24);
            this.CachedValuesLabel.Name = "CachedValuesLabel";
            this.CachedValuesLabel.Size = new System.Drawing.Size(98, 30);
            this.CachedValuesLabel.TabIndex = 8;
            this.CachedValuesLabel.Text = "  Cached Values:";
            this.CachedValuesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CacheMode
            // 
            this.CacheMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CacheMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CacheMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CacheMode.FormattingEnabled = true;
            this.CacheMode.Location = new System.Drawing.Point(110, 28);
            this.CacheMode.Name = "CacheMode";
            this.CacheMode.Size = new System.Drawing.Size(274, 23);
            this.CacheMode.TabIndex = 8;
            // 
            // ConnectToLNETxButton
            // 
            this.ConnectToLNETxButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectToLNETxButton.Location = new System.Drawing.Point(28, 23);
            this.ConnectToLNETxButton.Name = "ConnectToLNETxButton";
            this.ConnectToLNETxButton.Size = new System.Drawing.Size(139, 37);
            this.ConnectToLNETxButton.TabIndex = 0;
            this.ConnectToLNETxButton.Text = "Connect to Gen 2";
            this.ConnectToLNETxButton.UseVisualStyleBackColor = true;
            this.ConnectToLNETxButton.Click += new System.EventHandler(this.ConnectToLNETxButton_Click);
            // 
            // WiFiPanel
            // 
            this.WiFiPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.WiFiPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.WiFiPanel.Controls.Add(this.UpdateIPButton);
            this.WiFiPanel.Controls.Add(this.UpdateMACButton);
            this.WiFiPanel.Controls.Add(this.UpdateWiFiButton);
            this.WiFiPanel.Controls.Add(this.WiFiTable);
            this.WiFiPanel.Location = new System.Drawing.Point(394, 82);
            this.WiFiPanel.Name = "WiFiPanel";
            this.WiFiPanel.Size = new System.Drawing.Size(400, 145);
            this.WiFiPanel.TabIndex = 1;
            this.WiFiPanel.TabStop = true;
            // 
            // UpdateIPButton
            // 
            this.UpdateIPButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpdateIPButton.Location = new System.Drawing.Point(106, 102);
            this.UpdateIPButton.Name = "UpdateIPButton";
            this.UpdateIPButton.Size = new System.Drawing.Size(125, 37);
            this.UpdateIPButton.TabIndex = 7;
            this.UpdateIPButton.Text = "Update IP";
            this.UpdateIPButton.UseVisualStyleBackColor = true;
            this.UpdateIPButton.Visible = false;
            this.UpdateIPButton.Click += new System.EventHandler(this.UpdateIPButton_Click);
            // 
            // UpdateMACButton
            // 
            this.UpdateMACButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpdateMACButton.Location = new System.Drawing.Point(267, 102);
            this.UpdateMACButton.Name = "UpdateMACButton";
            this.UpdateMACButton.Size = new System.Drawing.Size(125, 37);
            this.UpdateMACButton.TabIndex = 6;
            this.UpdateMACButton.Text = "Update MAC";
            this.UpdateMACButton.UseVisualStyleBackColor = true;
            this.UpdateMACButton.Visible = false;
            this.UpdateMACButton.Click += new System.EventHandler(this.UpdateMACButton_Click);
            // 
            // UpdateWiFiButton
            // 
            this.UpdateWiFiButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpdateWiFiButton.Location = new System.Drawing.Point(106, 102);
            this.UpdateWiFiButton.Name = "UpdateWiFiButton";
            this.UpdateWiFiButton.Size = new System.Drawing.Size(186, 37);
            this.UpdateWiFiButton.TabIndex = 5;
            this.UpdateWiFiButton.Text = "Update WiFi Settings";
            this.WiFiToolTip.SetToolTip(this.UpdateWiFiButton, resources.GetString("UpdateWiFiButton.ToolTip"));
            this.UpdateWiFiButton.UseVisualStyleBackColor = true;
            this.UpdateWiFiButton.Click += new System.EventHandler(this.UpdateWiFiButton_Click);
            // 
            // WiFiTable
            // 
            this.WiFiTable.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.WiFiTable.ColumnCount = 2;
            this.WiFiTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.92823F));
            this.WiFiTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.07177F));
            this.WiFiTable.Controls.Add(this.WiFiName, 1, 1);
            this.WiFiTable.Controls.Add(this.NetworkSettingsLabel2, 0, 2);
            this.WiFiTable.Controls.Add(this.NetworkSettingsLabel1, 0, 1);
            this.WiFiTable.Controls.Add(this.NetworkSettingsPanelLabel, 0, 0);
            this.WiFiTable.Controls.Add(this.WiFiPassword, 1, 2);
            this.WiFiTable.Location = new System.Drawing.Point(5, 5);
            this.WiFiTable.Name = "WiFiTable";
            this.WiFiTable.RowCount = 4;
            this.WiFiTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.WiFiTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.WiFiTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.WiFiTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.WiFiTable.Size = new System.Drawing.Size(387, 95);
            this.WiFiTable.TabIndex = 2;
            // 
            // WiFiName
            // 
            this.WiFiName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.WiFiName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WiFiName.Location = new System.Drawing.Point(138, 30);
            this.WiFiName.MaxLength = 32;
            this.WiFiName.Name = "WiFiName";
            this.WiFiName.Size = new System.Drawing.Size(246, 21);
            this.WiFiName.TabIndex = 3;
            this.WiFiName.Text = "-----";
            this.WiFiName.TextChanged += new System.EventHandler(this.WiFiName_TextChanged);
            // 
            // NetworkSettingsLabel2
            // 
            this.NetworkSettingsLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.NetworkSettingsLabel2.AutoSize = true;
            this.NetworkSettingsLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NetworkSettingsLabel2.Location = new System.Drawing.Point(3, 54);
            this.NetworkSettingsLabel2.Name = "NetworkSettingsLabel2";
            this.NetworkSettingsLabel2.Size = new System.Drawing.Size(0, 30);
            this.NetworkSettingsLabel2.TabIndex = 8;
            this.NetworkSettingsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NetworkSettingsLabel1
            // 
            this.NetworkSettingsLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.NetworkSettingsLabel1.AutoSize = true;
            this.NetworkSettingsLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NetworkSettingsLabel1.Location = new System.Drawing.Point(3, 24);
            this.NetworkSettingsLabel1.Name = "NetworkSettingsLabel1";
            this.NetworkSettingsLabel1.Size = new System.Drawing.Size(0, 30);
            this.NetworkSettingsLabel1.TabIndex = 8;
            this.NetworkSettingsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NetworkSettingsPanelLabel
            // 
            this.NetworkSettingsPanelLabel.AutoSize = true;
            this.NetworkSettingsPanelLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NetworkSettingsPanelLabel.Location = new System.Drawing.Point(3, 0);
            this.NetworkSettingsPanelLabel.Name = "NetworkSettingsPanelLabel";
            this.NetworkSettingsPanelLabel.Size = new System.Drawing.Size(124, 16);
            this.NetworkSettingsPanelLabel.TabIndex = 8;
            this.NetworkSettingsPanelLabel.Text = "Network Settings";
            // 
            // WiFiPassword
            // 
            this.WiFiPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.WiFiPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WiFiPassword.Location = new System.Drawing.Point(138, 60);
            this.WiFiPassword.MaxLength = 32;
            this.WiFiPassword.Name = "WiFiPassword";
            this.WiFiPassword.Size = new System.Drawing.Size(246, 21);
            this.WiFiPassword.TabIndex = 4;
            this.WiFiPassword.UseSystemPasswordChar = true;
            this.WiFiPassword.TextChanged += new System.EventHandler(this.WiFiPassword_TextChanged);
            this.WiFiPassword.Enter += new System.EventHandler(this.WiFiPassword_Enter);
            this.WiFiPassword.Leave += new System.EventHandler(this.WiFiPassword_Leave);
            // 
            // ExitButton
            // 
            this.ExitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExitButton.Location = new System.Drawing.Point(686, 23);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(106, 37);
            this.ExitButton.TabIndex = 10;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.AutoSize = true;
            this.CopyrightLabel.Location = new System.Drawing.Point(262, 621);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(291, 13);
            this.CopyrightLabel.TabIndex = 25;
            this.CopyrightLabel.Text = "Copyright Contoso Devices, Inc.  All Rights Reserved  2022";
            // 
            // LnetType
            // 
            this.LnetType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LnetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LnetType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LnetType.FormattingEnabled = true;
            this.LnetType.Location = new System.Drawing.Point(81, 233);
            this.LnetType.Name = "LnetType";
            this.LnetType.Size = new System.Drawing.Size(260, 23);
            this.LnetType.TabIndex = 100;
            // 
            // UpdateLnetTypeButton
            // 
            this.UpdateLnetTypeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpdateLnetTypeButton.Location = new System.Drawing.Point(240, 190);
            this.UpdateLnetTypeButton.Name = "UpdateLnetTypeButton";
            this.UpdateLnetTypeButton.Size = new System.Drawing.Size(63, 37);
            this.UpdateLnetTypeButton.TabIndex = 101;
            this.UpdateLnetTypeButton.Text = "Update";
            this.UpdateLnetTypeButton.UseVisualStyleBackColor = true;
            this.UpdateLnetTypeButton.Click += new System.EventHandler(this.UpdateLnetTypeButton_Click);
            // 
            // InstrumentDataView
            // 
            this.InstrumentDataView.AllowUserToAddRows = false;
            this.InstrumentDataView.AllowUserToDeleteRows = false;
            this.InstrumentDataView.AllowUserToResizeColumns = false;
            this.InstrumentDataView.AllowUserToResizeRows = false;
            this.InstrumentDataView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.InstrumentDataView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.InstrumentDataView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.InstrumentDataView.Location = new System.Drawing.Point(28, 463);
            this.InstrumentDataView.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.InstrumentDataView.MultiSelect = false;
            this.InstrumentDataView.Name = "InstrumentDataView";
            this.InstrumentDataView.ReadOnly = true;
            this.InstrumentDataView.RowHeadersVisible = false;
            this.InstrumentDataView.RowTemplate.Height = 28;
            this.InstrumentDataView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.InstrumentDataView.Size = new System.Drawing.Size(765, 143);
            this.InstrumentDataView.TabIndex = 103;
            this.InstrumentDataView.SelectionChanged += new System.EventHandler(this.InstrumentDataView_SelectionChanged);
            // 
            // PropertiesView
            // 
            this.PropertiesView.AllowUserToAddRows = false;
            this.PropertiesView.AllowUserToDeleteRows = false;
            this.PropertiesView.AllowUserToResizeColumns = false;
            this.PropertiesView.AllowUserToResizeRows = false;
            this.PropertiesView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PropertiesView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.PropertiesView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PropertiesView.ColumnHeadersVisible = false;
            this.PropertiesView.Location = new System.Drawing.Point(28, 82);
            this.PropertiesView.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.PropertiesView.Name = "PropertiesView";
            this.PropertiesView.ReadOnly = true;
            this.PropertiesView.RowHeadersVisible = false;
            this.PropertiesView.RowTemplate.Height = 24;
            this.PropertiesView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PropertiesView.Size = new System.Drawing.Size(343, 285);
            this.PropertiesView.TabIndex = 105;
            this.PropertiesView.SelectionChanged += new System.EventHandler(this.PropertiesView_SelectionChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(819, 641);
            this.Controls.Add(this.PropertiesView);
            this.Controls.Add(this.InstrumentDataView);
            this.Controls.Add(this.UpdateLnetTypeButton);
            this.Controls.Add(this.LnetType);
            this.Controls.Add(label1);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.CopyrightLabel);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.WiFiPanel);
            this.Controls.Add(this.ConnectToLNETxButton);
            this.Controls.Add(this.CachePanel);
            this.Controls.Add(this.DiscoverLabel);
            this.Controls.Add(groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contoso Network Setup v2.01 for Gen 2 Communication Boards and Transmitters";
            this.Load += new System.EventHandler(this.MainForm_Load);
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            this.CachePanel.ResumeLayout(false);
            this.CacheTable.ResumeLayout(false);
            this.CacheTable.PerformLayout();
            this.WiFiPanel.ResumeLayout(false);
            this.WiFiTable.ResumeLayout(false);
            this.WiFiTable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InstrumentDataView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PropertiesView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label DiscoverLabel;
        private System.Windows.Forms.Panel CachePanel;
        private System.Windows.Forms.TableLayoutPanel CacheTable;
        private System.Windows.Forms.Label CachedValuesLabel;
        private System.Windows.Forms.Label LNETxCacheSettingsLabel;
        private System.Windows.Forms.Button ConnectToLNETxButton;
        private System.Windows.Forms.Button UpdateCacheButton;
        private System.Windows.Forms.Button UpdateWiFiButton;
        private System.Windows.Forms.Panel WiFiPanel;
        private System.Windows.Forms.TableLayoutPanel WiFiTable;
        private System.Windows.Forms.TextBox WiFiName;
        private System.Windows.Forms.Label NetworkSettingsLabel2;
        private System.Windows.Forms.Label NetworkSettingsLabel1;
        private System.Windows.Forms.Label NetworkSettingsPanelLabel;
        private System.Windows.Forms.TextBox WiFiPassword;
        private System.Windows.Forms.Button InstrumentSetupMainButton;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Label CopyrightLabel;
        private System.Windows.Forms.ToolTip CacheToolTip;
        private System.Windows.Forms.ToolTip WiFiToolTip;
        private System.Windows.Forms.Button InstrumentSetupSlavesButton;
        private System.Windows.Forms.Button DetectSlavesButton;
        private System.Windows.Forms.ComboBox CacheMode;
        private System.Windows.Forms.ComboBox LnetType;
        private System.Windows.Forms.Button UpdateLnetTypeButton;
        private System.Windows.Forms.Button DetectMainButton;
        private System.Windows.Forms.DataGridView InstrumentDataView;
        private System.Windows.Forms.DataGridView PropertiesView;
        private System.Windows.Forms.Button UpdateMACButton;
        private System.Windows.Forms.Button UpdateIPButton;
    }
}
