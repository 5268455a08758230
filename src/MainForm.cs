/*
 * Drives a single window that connects to a communication board through the shared mbifc object,
 * shows its properties and per-device readings in two grids, and sends configuration changes (WiFi
 * credentials, static IP, MAC address, cache mode, board type) back to it. A successful connect or
 * detect reads all properties and copies them into propertyValues and the two DataTables through
 * UpdateFormFieldsFromDevice. ClearWaitMessage then enables the controls that fit the connection
 * type, while failures fall back to InitMainForm, which disables them again. Once connected, a
 * Windows Forms timer polls live values while the form is idle. Every handler that talks to the
 * device first sets mainFormBusy and pumps messages until refreshBusy clears, and RefreshEvent
 * skips its tick while either flag is set, so user commands and polling do not run at the same
 * time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Remoting;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Network_Setup
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Single device interface shared by every handler and the refresh tick; the form reads its
        /// properties after calling the Acquire methods and decides which controls to enable from
        /// IsWiFiEnabled, IsEthernet and IsRs485Enabled.
        /// </summary>
        LnetModbusInterface mbifc = new LnetModbusInterface();
        /// <summary>
        /// One wait window is reused for the whole session: DisplayWaitMessage shows it and
        /// ClearWaitMessage hides it, rather than a new one being created each time.
        /// </summary>
        WaitMsgForm waitMessage = new WaitMsgForm();
        /// <summary>
        /// Created in RefreshUpdateTimer from MainForm_Load; it must exist before InitMainForm
        /// runs, because InitMainForm sets its Enabled flag.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;

        /// <summary>
        /// Backs InstrumentDataView with one row per device, main first; AddDeviceRows builds the
        /// rows and UpdateReadings refreshes them in place.
        /// </summary>
        DataTable instrumentDataTable = new DataTable();
        /// <summary>
        /// Backs PropertiesView as Property/Value pairs, one row per entry of Globals.infoLabels,
        /// in the same order.
        /// </summary>
        DataTable propertiesTable = new DataTable();

        /// <summary>
        /// Value text for the properties table, indexed in step with Globals.infoLabels.
        /// UpdateFormFieldsFromDevice writes indexes 0 to 10, so infoLabels needs at least 11
        /// entries or those writes throw IndexOutOfRangeException. Entries stay null until the
        /// first successful read.
        /// </summary>
        string[] propertyValues = new string[Globals.infoLabels.Length];

        /// <summary>
        /// Set by a handler while it is talking to the device; RefreshEvent skips its tick while
        /// this is true.
        /// </summary>
        bool mainFormBusy = false;
        /// <summary>
        /// True only while RefreshEvent is polling the device; handlers pump messages until it
        /// clears before they send their own commands.
        /// </summary>
        bool refreshBusy = false;
        /// <summary>
        /// Accepts six hex byte pairs written as 00:1A:2B:3C:4D:5E, 00-1A-2B-3C-4D-5E or
        /// 001A2B3C4D5E. Mixed separators such as 00:1A-2B:3C:4D:5E do not match, because each
        /// alternative uses a single separator throughout.
        /// </summary>
        private readonly Regex macValidate = new Regex("^(?:(?:[0-9a-fA-F]{2}:){5}[0-9a-fA-F]{2}|(?:[0-9a-fA-F]{2}-){5}[0-9a-fA-F]{2}|(?:[0-9a-fA-F]{2}){5}[0-9a-fA-F]{2})$", RegexOptions.Compiled);
        private readonly Regex ipValidate = new Regex(@"^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$", RegexOptions.Compiled);

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here. The timer has to be built before InitMainForm disables it, and both
        /// grids need their DataTables configured before any device data arrives. Each combo box
        /// starts at its first entry, so Globals.moduleNameStrings and Globals.cacheModeStrings
        /// each need at least one item.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            RefreshUpdateTimer();
            InitMainForm();

            ConfigPropertiesView();
            ConfigTableView();

            // LnetType index i corresponds to module type id 80 + i; UpdateFormFieldsFromDevice
            // and UpdateLnetTypeButton_Click both depend on that offset and on this list order.
            LnetType.Items.AddRange(Globals.moduleNameStrings);
            LnetType.SelectedIndex = 0;

            CacheMode.Items.AddRange(Globals.cacheModeStrings);
            CacheMode.SelectedIndex = 0;

            // check to see if "Network Setup" is already running
            if (Globals.instanceRunning)
            {
                // The duplicate-instance check runs after setup, so the form is fully built before
                // Application.Exit closes it.
                MessageBox.Show(Globals.multiInstanceErrorMsg, Globals.multiInstanceTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
      
        }

        //========== connect and Update buttons ===========

        private void ConnectToLNETxButton_Click(object sender, EventArgs e)
        {
            // Polling is turned off during connect so a tick cannot reach the device while the
            // link is being opened. It is turned back on at the end only when a module answered
            // and the property read did not throw.
            refreshTimer.Enabled = false;
            mainFormBusy = true;
            // Waits for any refresh in progress to finish, pumping messages so the UI keeps
            // responding; the mainFormBusy flag set just above stops a new tick from starting in
            // the meantime.
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            // The wait window appears and the form is disabled before the blocking device work
            // below.
            DisplayWaitMessage();
            bool moduleFound = false;
            try
            {
                moduleFound = mbifc.SerialConnect();
                if (!moduleFound)
                {
                    ClearWaitMessage();
                    InitMainForm();
                    MessageBox.Show(Globals.noModuleFoundMsg, Globals.noModuleFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // A full read comes before UpdateFormFieldsFromDevice, which copies every
                    // property into the form. ClearWaitMessage runs afterwards so the enabled
                    // controls match the connection type just read.
                    mbifc.AcquireAllProperties();
                    UpdateFormFieldsFromDevice();
                    
                    ClearWaitMessage();
                }
            }
            catch (Exception E)    // application level exception handling (evolving)
            {
                // Any exception during connect or read is treated as no module found: the form is
                // reset to its disconnected state and the timer stays off.
                moduleFound = false;
                ClearWaitMessage();
                InitMainForm();
                MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            mainFormBusy = false;
            if (moduleFound)
            {
                refreshTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Sends new WiFi credentials, then rereads everything so the form shows what the board now
        /// reports. No wait window is shown, so the form stays enabled during the call.
        /// </summary>
        private void UpdateWiFiButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            try
            {
                // Both the SSID and the password must be non-empty; MaxLength caps each box at 32
                // characters.
                if ((WiFiName.Text.Length == 0) || (WiFiPassword.Text.Length == 0))
                {
                    MessageBox.Show(Globals.passwordSsidErrorMsg, Globals.passwordSsidErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // This early return must clear the busy flag itself, or RefreshEvent would
                    // skip every later tick.
                    mainFormBusy = false;
                    return;
                }
                mbifc.ChangeCredentials(WiFiName.Text, WiFiPassword.Text);
                mbifc.AcquireAllProperties();
                UpdateFormFieldsFromDevice();
                mainFormBusy = false;
            }
            catch (Exception E)    // application level exception handling (evolving)
            {
                ClearWaitMessage();
                InitMainForm();
                MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                mainFormBusy = false;
            }
        }

        /// <summary>
        /// Maps the combo choice to one of two modes. The first item selects
        /// Globals.measurementOnlyMode, and any other item selects Globals.allValuesMode. Nothing
        /// is reread from the board afterwards.
        /// </summary>
        private void UpdateCacheModeButton_Click(object sender, EventArgs e)
        {
            try
            {

                mainFormBusy = true;
                while (refreshBusy)
                {
                    Application.DoEvents();
                }
                if (CacheMode.Text == (string)CacheMode.Items[0]) mbifc.ChangeCacheMode(Globals.measurementOnlyMode); else mbifc.ChangeCacheMode(Globals.allValuesMode);
                mainFormBusy = false;
            }
            catch (Exception E)    // application level exception handling (evolving)
            {
                ClearWaitMessage();
                InitMainForm();
                MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                mainFormBusy = false;
            }
        }

        /// <summary>
        /// After the user confirms, switches the board into setup mode for the main instrument,
        /// launches the executable named below by its relative file name, and exits. Failures of
        /// the mode switch or the launch are swallowed, so a Yes answer always ends the
        /// application. On No, only the busy flag is cleared.
        /// </summary>
        private void InstrumentSetupMainButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            // The prompt names the port currently held by mbifc.
            string msg = Globals.instrumentSetupMsg1 + mbifc.PortName + Globals.instrumentSetupMsg2;
            DialogResult dialogResult = MessageBox.Show(msg, Globals.instrumentSetupTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dialogResult == DialogResult.Yes)
            {
                try
                {
                    mbifc.SwitchToMainInstrSetupMode();
                }
                catch { }
                try
                {
                    System.Diagnostics.Process.Start("Instrument Setup.exe");
                }
                catch { }
                Application.Exit();
            }
            mainFormBusy = false;
        }

        /// <summary>
        /// Follows the same sequence as InstrumentSetupMainButton_Click but calls
        /// SwitchToSlaveInstrSetupMode. The button is enabled only when ClearWaitMessage saw RS-485
        /// enabled.
        /// </summary>
        private void InstrumentSetupSlavesButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            string msg = Globals.instrumentSetupMsg1 + mbifc.PortName + Globals.instrumentSetupMsg2;
            DialogResult dialogResult = MessageBox.Show(msg, Globals.instrumentSetupTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dialogResult == DialogResult.Yes)
            {
                try
                {
                    mbifc.SwitchToSlaveInstrSetupMode();
                }
                catch { }
                try
                {
                    System.Diagnostics.Process.Start("Instrument Setup.exe");
                }
                catch { }
                Application.Exit();
            }
            mainFormBusy = false;
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        //========= this function performs initial set-up of user interface ==========
        private void InitMainForm()
        {
            // Puts the form into its disconnected state: polling off, every device control
            // disabled, and the discover prompt restored. It is called at load and after any
            // failed connect, detect or update, so a later success must go through
            // ClearWaitMessage to turn the controls back on.
            refreshTimer.Enabled = false;
            PropertiesView.Enabled = false;
            WiFiPanel.Enabled = false;
            CachePanel.Enabled = false;
            InstrumentSetupMainButton.Enabled = false;
            InstrumentSetupSlavesButton.Enabled = false;
            DetectSlavesButton.Enabled = false;
            DetectMainButton.Enabled = false;
            UpdateLnetTypeButton.Enabled = false;
            LnetType.Enabled = false;
            UpdateMACButton.Visible = false;
            DiscoverLabel.Text = Globals.discoverPrompt;
        }

        /// <summary>
        /// Creates a writable column whose type is resolved from its full name, for example
        /// "System.UInt16"; Type.GetType returns null for a name it cannot resolve. With isUnique
        /// set, adding a second row with the same value throws ConstraintException; this applies to
        /// the Property and Seq columns.
        /// </summary>
        private static DataColumn BuildDataColumn(string columnName, string typeName, bool isUnique = false)
        {
            DataColumn dColumn = new DataColumn();
            dColumn.DataType = Type.GetType(typeName);
            dColumn.ColumnName = columnName;
            dColumn.ReadOnly = false;
            dColumn.Unique = isUnique;
            return dColumn;
        }

        private void ConfigPropertiesView()
        {
            // Rebuilds the two-column properties table and binds it. The columns are added before
            // SetupPropertiesTable because that method fills rows by column name. Because Property
            // is unique, duplicate entries in Globals.infoLabels would throw when the rows are
            // added.
            propertiesTable.Columns.Clear();
            propertiesTable.Columns.Add(BuildDataColumn("Property", "System.String", true));
            propertiesTable.Columns.Add(BuildDataColumn("Value", "System.String", false));
            propertiesTable.Rows.Clear();

            // prepopulate items in properties datatable
            SetupPropertiesTable();

            // properties of metrics datagridview
            PropertiesView.DataSource = propertiesTable;
            // These columns exist only after DataSource is set, because the grid generates them
            // from the table's columns.
            PropertiesView.Columns[0].Width = 120;
            PropertiesView.Columns["Property"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            PropertiesView.Columns["Property"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            PropertiesView.Columns["Value"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            PropertiesView.Columns["Value"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }

        //========= this function creates the table view of device readings ==========
        private void ConfigTableView()
        {
            // Defines eight columns for device readings. Addr is typed UInt16, the reading columns
            // hold preformatted text, and Seq is unique because it holds Main or the slave number.
            instrumentDataTable.Columns.Clear();
            instrumentDataTable.Columns.Add(BuildDataColumn("Seq", "System.String", true));
            instrumentDataTable.Columns.Add(BuildDataColumn("Addr", "System.UInt16", false));
            instrumentDataTable.Columns.Add(BuildDataColumn("Measure", "System.String", false));
            instrumentDataTable.Columns.Add(BuildDataColumn("Peak", "System.String", false));
            instrumentDataTable.Columns.Add(BuildDataColumn("Valley", "System.String", false));
            instrumentDataTable.Columns.Add(BuildDataColumn("Item2", "System.String", false));
            instrumentDataTable.Columns.Add(BuildDataColumn("Item3", "System.String", false));
            instrumentDataTable.Columns.Add(BuildDataColumn("Alarms", "System.String", false));
            instrumentDataTable.Rows.Clear();

            // devices datagridview
            InstrumentDataView.DataSource = instrumentDataTable;
            // Numeric columns are right-aligned and Alarms is centered; the names looked up here
            // must match the names given to BuildDataColumn above.
            InstrumentDataView.Columns["Seq"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Seq"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Addr"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Addr"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Measure"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Measure"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Peak"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Peak"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Valley"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Valley"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Item2"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Item2"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Item3"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Item3"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            InstrumentDataView.Columns["Alarms"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            InstrumentDataView.Columns["Alarms"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        private void SetupPropertiesTable()
        {
            // Adds one row per label with its current value, which is null before the first device
            // read; UpdatePropertiesTable later rewrites only the Value cells, by row index.
            for (int i = 0; i < Globals.infoLabels.Length; i++)
            {
                DataRow rowItem = propertiesTable.NewRow();
                rowItem["Property"] = Globals.infoLabels[i];
                rowItem["Value"] = propertyValues[i];
                propertiesTable.Rows.Add(rowItem);
            }
        }

        /// <summary>
        /// This relies on the rows created by SetupPropertiesTable being in the same order and
        /// count as infoLabels.
        /// </summary>
        private void UpdatePropertiesTable()
        {
            // Writing through the DataTable updates the bound PropertiesView without rebinding.
            for (int i = 0; i < Globals.infoLabels.Length; i++)
            {
                propertiesTable.Rows[i]["Value"] = propertyValues[i];
            }
        }

        //========= this function updates all fields from volatile data read from the communcation board ==========
        private void UpdateFormFieldsFromDevice()
        {
            // Copies the freshly acquired properties into propertyValues by fixed index: 0 module
            // type, 1 firmware, 2 port, 3 WiFi signal, 4 IP, 5 MAC text, 6 first device type, 7
            // RS-485 status, 8 slave count, 9 RS-485 address, 10 RS-485 mode. The two text boxes
            // are shared. With WiFi they hold the SSID and password, with Ethernet they hold the
            // static IP and MAC text, and otherwise both are blank and the panel is disabled.
            propertyValues[0] = mbifc.ModuleType;
            propertyValues[1] = mbifc.FirmwareRev;
            propertyValues[2] = mbifc.PortName;
            if (mbifc.IsWiFiEnabled)
            {
                propertyValues[3] = mbifc.WiFiSigQuality;
                WiFiName.Text = mbifc.SSID;
                WiFiPassword.Text = mbifc.Password;
                // The password is masked again only when the box lacks focus, so text being edited
                // is not hidden by a reread.
                if (!WiFiPassword.Focused)
                {
                    WiFiPassword.UseSystemPasswordChar = true;
                }
                WiFiPanel.Enabled = true;
            }
            else if (mbifc.IsEthernet)
            {
                WiFiName.Text = mbifc.StaticIPAddress;
                // In Ethernet mode the MAC is shown in clear. Setting these texts fires the
                // TextChanged validators, which color invalid values red and disable the matching
                // Update button.
                WiFiPassword.Text = mbifc.MacAddressTxt;
                WiFiPassword.UseSystemPasswordChar = false;
                WiFiPanel.Enabled = true;
            }
            else
            {
                WiFiName.Text = "";
                WiFiPassword.Text = "";
                WiFiPassword.UseSystemPasswordChar = false;
                WiFiPanel.Enabled = false;
            }
            propertyValues[4] = mbifc.IPAddress;
            propertyValues[5] = mbifc.MacAddressTxt;
            CacheMode.Text = mbifc.CacheMode;
            // After the text assignment above, the second item is selected explicitly when the
            // board reports cacheModeStrings[1]; any other report leaves the current selection.
            if (mbifc.CacheMode == Globals.cacheModeStrings[1]) { CacheMode.SelectedIndex = 1; }
            // Index 6 keeps its previous value when DeviceTypes is null or empty.
            if (mbifc.DeviceTypes != null && mbifc.DeviceTypes.Length > 0) { propertyValues[6] = mbifc.DeviceTypes[0]; }
            propertyValues[7] = mbifc.Rs485StatusTxt;
            propertyValues[8] = mbifc.NumberOfSlaves.ToString();
            // The RS-485 address is shown only when the status text is exactly "Slave"; otherwise
            // the cell is blanked.
            if (mbifc.Rs485StatusTxt == "Slave")
            {
                propertyValues[9] = mbifc.Rs485Address.ToString();
            }
            else
            {
                propertyValues[9] = "";
            }
            propertyValues[10] = mbifc.Rs485ModeTxt;
            DiscoverLabel.Text = Globals.discoveredMsg;
            // Type ids map to LnetType indexes by subtracting 80. With three names, ids 80, 81 and
            // 82 select items 0, 1 and 2, while 79 or 83 leaves the previous selection.
            if ((mbifc.ModuleTypeId >= 80) && (mbifc.ModuleTypeId < 80 + Globals.moduleNameStrings.Length))
            {
                LnetType.SelectedIndex = mbifc.ModuleTypeId - 80;
            }
            // The values must be in the table before the label cells are recolored. Row 3 is
            // recolored only for WiFi, which matches the one branch above that writes index 3.
            UpdatePropertiesTable();
            if (mbifc.IPAddress == Globals.noNetworkConnection)
            {
                if (mbifc.IsWiFiEnabled)
                {
                    PropertiesView.Rows[3].Cells[0].Style.ForeColor = Color.Red;
                }
                PropertiesView.Rows[4].Cells[0].Style.ForeColor = Color.Red;
            }
            else
            {
                if (mbifc.IsWiFiEnabled)
                {
                    PropertiesView.Rows[3].Cells[0].Style.ForeColor = Color.Black;
                }
                PropertiesView.Rows[4].Cells[0].Style.ForeColor = Color.Black;
            }
            // The rows are rebuilt before UpdateReadings, which addresses them by position.
            AddDeviceRows();
            UpdateReadings();
        }

        //========= this function adds device data rows to device DataGridView ============
        private void AddDeviceRows()
        {
            // Rebuilds one row per device: the main unit plus NumberOfSlaves slaves, so with 3
            // slaves the Seq cells read Main, 1, 2 and 3. DeviceAddresses must hold at least that
            // many entries, in the same order.
            instrumentDataTable.Rows.Clear();
            ushort numEntries = (ushort)(mbifc.NumberOfSlaves + 1);       // adjust for main
            for (ushort i = 0; i < numEntries; i++)
            {
                DataRow rowItem = instrumentDataTable.NewRow();
                rowItem["Seq"] = (i == 0) ? "Main" : i.ToString();
                rowItem["Addr"] = mbifc.DeviceAddresses[i];
                instrumentDataTable.Rows.Add(rowItem);
            }
        }

        //========= this function updates device data from volatile data read from communcation board ==========
        private void UpdateReadings()
        {
            // Fills the reading cells of the rows made by AddDeviceRows. The loop bound is
            // recomputed from NumberOfSlaves, so each Device*Txt array and the table must hold at
            // least NumberOfSlaves + 1 entries, or an index exception is thrown.
            ushort numEntries = (ushort)(mbifc.NumberOfSlaves + 1);       // adjust for main
            for (ushort i = 0; i < numEntries; i++)
            {
                DataRow rowItem = instrumentDataTable.Rows[i];
                rowItem["Measure"] = mbifc.DeviceDisplayTxt[i];
                rowItem["Peak"] = mbifc.DevicePeakTxt[i];
                rowItem["Valley"] = mbifc.DeviceValleyTxt[i];
                rowItem["Item2"] = mbifc.DeviceItem2Txt[i];
                rowItem["Item3"] = mbifc.DeviceItem3Txt[i];
                rowItem["Alarms"] = mbifc.DeviceAlarmTxt[i];
            }
        }

        //==================================================================
        //          MEMBER FUNCTIONS FOR WAIT MESSAGES
        //==================================================================

        //------------------------------------------------------------------
        //       DISPLAYS WAIT MESSAGE AND DISABLES THE FORM
        //------------------------------------------------------------------
        private void DisplayWaitMessage()
        {
            // Disables the whole form, then centers the wait window horizontally over it, 100
            // pixels below its top edge. For example, a form at X 200 with width 835 and a
            // 300-wide window gives x = 200 + 535 / 2 = 467. DoEvents lets the window paint before
            // the caller blocks on device traffic.
            this.Enabled = false;
            int x = this.Location.X + (this.Width - waitMessage.Width) / 2;
            int y = this.Location.Y + 100;
            waitMessage.Show();
            waitMessage.Location = new Point(x, y);
            Application.DoEvents();
        }

        //------------------------------------------------------------------
        //       CLEARS WAIT MESSAGE AND ENABLES THE CONTROLS
        //------------------------------------------------------------------
        private void ClearWaitMessage()
        {
            // Re-enables the form, then sets up the network panel for the connection type. WiFi
            // shows the SSID and password with one Update button, Ethernet relabels the same boxes
            // as IP and MAC with two buttons, and neither type disables the panel. For Ethernet,
            // the panel's Enabled state comes from UpdateFormFieldsFromDevice. The slave buttons
            // follow IsRs485Enabled.
            this.Enabled = true;
            PropertiesView.Enabled = true;
            if (mbifc.IsWiFiEnabled)
            {
                WiFiPanel.Enabled = true;
                NetworkSettingsPanelLabel.Text = "WiFi Settings";
                NetworkSettingsLabel1.Text = "   WiFi Name (SSID):";
                NetworkSettingsLabel2.Text = "   WiFi Password:";
                UpdateWiFiButton.Visible = true;
                UpdateMACButton.Visible = false;
                UpdateIPButton.Visible = false;
            }
            else if (mbifc.IsEthernet)
            {
                NetworkSettingsPanelLabel.Text = "Ethernet Settings";
                NetworkSettingsLabel1.Text = "   IP Address:";
                NetworkSettingsLabel2.Text = "   MAC Address:";
                UpdateWiFiButton.Visible = false;
                UpdateMACButton.Visible = true;
                UpdateIPButton.Visible = true;
            }
            else
            {
                NetworkSettingsPanelLabel.Text = "Network Settings";
                NetworkSettingsLabel1.Text = "";
                NetworkSettingsLabel2.Text = "";
                WiFiPanel.Enabled = false;
                UpdateWiFiButton.Visible = false;
                UpdateIPButton.Visible = false;
                UpdateMACButton.Visible = false;
            }
            CachePanel.Enabled = true;
            InstrumentSetupMainButton.Enabled = true;
            if (mbifc.IsRs485Enabled)
            {
                InstrumentSetupSlavesButton.Enabled = true;
                DetectSlavesButton.Enabled = true;
            }
            else
            {
                InstrumentSetupSlavesButton.Enabled = false;
                DetectSlavesButton.Enabled = false;
            }
            DetectMainButton.Enabled = true;
            UpdateLnetTypeButton.Enabled = true;
            LnetType.Enabled = true;
            // The window is hidden last, and messages are pumped so the newly enabled controls
            // repaint before the handler continues.
            waitMessage.Hide();
            Application.DoEvents();
        }

        private void RefreshUpdateTimer()
        {
            // Builds the poll timer with Globals.refreshInterval in milliseconds. Start followed
            // by Enabled = false leaves it stopped until a successful connect enables it.
            refreshTimer = new System.Windows.Forms.Timer();
            refreshTimer.Tick += new EventHandler(RefreshEvent);
            refreshTimer.Interval = Globals.refreshInterval;
            refreshTimer.Start();
            refreshTimer.Enabled = false;
        }

        private void RefreshEvent(Object sender, EventArgs e)
        {
            // Runs on the UI thread at each tick. It yields to any handler in progress and to a
            // poll already running, so at most one poll talks to the device at a time.
            if (mainFormBusy || refreshBusy) return;        // don't refresh if form is busy
            refreshBusy = true;
            try
            {
                // Polls the live values: signal quality only with WiFi, a DHCP update only with
                // Ethernet, and then the IP address and device readings in every case.
                if (mbifc.IsWiFiEnabled)
                {
                    mbifc.AcquireSignalQuality();
                }
                if (mbifc.IsEthernet)
                {
                    mbifc.UpdateIPFromDHCP();
                }
                mbifc.AcquireIPAddr();
                mbifc.AcquireReading();
                propertyValues[4] = mbifc.IPAddress;
                if (mbifc.IsWiFiEnabled)
                {
                    propertyValues[3] = mbifc.WiFiSigQuality;
                }
                // The IP label turns red while the board reports Globals.noNetworkConnection, and
                // the WiFi signal label does the same for its own value.
                if (mbifc.IPAddress == Globals.noNetworkConnection)
                {
                    PropertiesView.Rows[4].Cells[0].Style.ForeColor = Color.Red;
                }
                else
                {
                    PropertiesView.Rows[4].Cells[0].Style.ForeColor = Color.Black;
                }
                if (mbifc.IsWiFiEnabled)
                {
                    if (mbifc.WiFiSigQuality == Globals.noNetworkConnection)
                    {
                        PropertiesView.Rows[3].Cells[0].Style.ForeColor = Color.Red;
                    }
                    else
                    {
                        PropertiesView.Rows[3].Cells[0].Style.ForeColor = Color.Black;
                    }
                }
                UpdatePropertiesTable();
                UpdateReadings();
            }
            catch { }
            // Any exception in the poll is swallowed, which leaves the earlier values on screen;
            // the flag is cleared either way so the next tick and any waiting handler can proceed.
            refreshBusy = false;
        }

        /// <summary>
        /// Asks the board to detect its host instrument. On failure the form returns to its
        /// disconnected state, and on success everything is reread as on connect. The refresh
        /// timer's Enabled state is left as it was.
        /// </summary>
        private void DetectMainButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            DisplayWaitMessage();
            bool hostFound = mbifc.DetectHost();
            if (!hostFound)
            {
                ClearWaitMessage();
                InitMainForm();
                MessageBox.Show(Globals.noHostFoundMsg, Globals.noHostFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                try
                {
                    mbifc.AcquireAllProperties();
                    UpdateFormFieldsFromDevice();
                    ClearWaitMessage();
                }
                catch (Exception E)    // application level exception handling (evolving)
                {
                    ClearWaitMessage();
                    InitMainForm();
                    MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            mainFormBusy = false;
        }

        /// <summary>
        /// Same flow as DetectMainButton_Click, using DetectSlaves. The button is enabled only when
        /// RS-485 was reported enabled, and a new slave count is picked up by the full reread,
        /// which rebuilds the device rows.
        /// </summary>
        private void DetectSlavesButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            DisplayWaitMessage();
            bool slavesFound = mbifc.DetectSlaves();
            if (!slavesFound)
            {
                ClearWaitMessage();
                InitMainForm();
                MessageBox.Show(Globals.noHostFoundMsg, Globals.noHostFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                try
                {
                    mbifc.AcquireAllProperties();
                    UpdateFormFieldsFromDevice();
                    ClearWaitMessage();
                }
                catch (Exception E)    // application level exception handling (evolving)
                {
                    ClearWaitMessage();
                    InitMainForm();
                    MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            mainFormBusy = false;
        }

        /// <summary>
        /// Writes the chosen board type as SelectedIndex + 80, the inverse of the mapping in
        /// UpdateFormFieldsFromDevice, so item 2 is sent as 82. On success all properties are
        /// reread so the panels match the new type.
        /// </summary>
        private void UpdateLnetTypeButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            bool success = mbifc.SetBoardType((ushort)(LnetType.SelectedIndex + 80));
            if (!success)
            {
                MessageBox.Show(Globals.errUpdateTypeMsg, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                try
                {
                    mbifc.AcquireAllProperties();
                    UpdateFormFieldsFromDevice();
                    ClearWaitMessage();
                }
                catch (Exception E)    // application level exception handling (evolving)
                {
                    ClearWaitMessage();
                    InitMainForm();
                    MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            mainFormBusy = false;
        }

        /// <summary>
        /// Shows the text in clear while the box has focus.
        /// </summary>
        private void WiFiPassword_Enter(object sender, EventArgs e)
        {
            WiFiPassword.UseSystemPasswordChar = false;
        }

        private void WiFiPassword_Leave(object sender, EventArgs e)
        {
            // Masks the text again on leaving only in WiFi mode, because in Ethernet mode the box
            // holds the MAC address.
            if (mbifc.IsWiFiEnabled)
            {
                WiFiPassword.UseSystemPasswordChar = true;
            }
        }

        /// <summary>
        /// Clearing each new selection keeps the grid display-only, with no highlighted row.
        /// </summary>
        private void InstrumentDataView_SelectionChanged(object sender, EventArgs e)
        {
            InstrumentDataView.ClearSelection();
        }

        private void PropertiesView_SelectionChanged(object sender, EventArgs e)
        {
            PropertiesView.ClearSelection();
        }

        private void WiFiPassword_TextChanged(object sender, EventArgs e)
        {
            // Validation runs only in Ethernet mode, where this box holds the MAC address; in WiFi
            // mode any password text is accepted here.
            if (mbifc.IsEthernet)
            {
                if (macValidate.IsMatch(WiFiPassword.Text))
                {
                    UpdateMACButton.Enabled = true;
                    WiFiPassword.ForeColor = Color.Black;
                }
                else
                {
                    UpdateMACButton.Enabled = false;
                    WiFiPassword.ForeColor = Color.Red;
                }
            }
        }

        private void WiFiName_TextChanged(object sender, EventArgs e)
        {
            // In Ethernet mode this box holds the static IP; an invalid address turns red and
            // disables Update IP.
            if (mbifc.IsEthernet)
            {
                if (ipValidate.IsMatch(WiFiName.Text))
                {
                    UpdateIPButton.Enabled = true;
                    WiFiName.ForeColor = Color.Black;
                }
                else
                {
                    UpdateIPButton.Enabled = false;
                    WiFiName.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Sends the static IP from the name box, which had to pass ipValidate for the button to be
        /// enabled, then rereads all properties. Failures reset the form to its disconnected state.
        /// </summary>
        private void UpdateIPButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            try
            {
                mbifc.UpdateStaticIP(WiFiName.Text);
                mbifc.AcquireAllProperties();
                UpdateFormFieldsFromDevice();
                mainFormBusy = false;
            }
            catch (Exception E)    // application level exception handling (evolving)
            {
                ClearWaitMessage();
                InitMainForm();
                MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                mainFormBusy = false;
            }
        }

        /// <summary>
        /// Sends the MAC text exactly as typed, in whichever of the three forms macValidate
        /// accepted, then rereads all properties so the grid shows the value the board reports.
        /// </summary>
        private void UpdateMACButton_Click(object sender, EventArgs e)
        {
            mainFormBusy = true;
            while (refreshBusy)
            {
                Application.DoEvents();
            }
            try
            {
                mbifc.UpdateMacAddress(WiFiPassword.Text);
                mbifc.AcquireAllProperties();
                UpdateFormFieldsFromDevice();
                mainFormBusy = false;
            }
            catch (Exception E)    // application level exception handling (evolving)
            {
                ClearWaitMessage();
                InitMainForm();
                MessageBox.Show(Globals.usbCommErrorMsg + E.Message, Globals.usbCommErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                mainFormBusy = false;
            }
        }
    }
}
