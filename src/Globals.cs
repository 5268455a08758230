namespace Network_Setup
{
    /// <summary>
    /// Texts, tables and settings shared by the form and the board interface.
    /// </summary>
    public static class Globals
    {
        // Set by Program.Main when another instance already holds the named mutex.
        public static bool instanceRunning = false;

        public const string multiInstanceErrorMsg = "Network Setup is already running.";
        public const string multiInstanceTitle = "Network Setup";

        // Shown for the IP address, static IP and signal quality when the board has no network.
        public const string noNetworkConnection = "No network connection";

        // Board type names, indexed by type id - 80.
        public static readonly string[] moduleNameStrings =
        {
            "No network (80)",
            "Ethernet (81)",
            "Ethernet (82)",
            "Ethernet + RS-485 (83)",
            "WiFi (84)",
            "WiFi + RS-485 (85)",
            "WiFi (86)",
            "WiFi + RS-485 (87)"
        };

        // Indexed by discrete input 7 of the board.
        public static readonly string[] cacheModeStrings =
        {
            "Measurement values only",
            "All values"
        };

        // The arguments of LnetModbusInterface.ChangeCacheMode.
        public const bool measurementOnlyMode = false;
        public const bool allValuesMode = true;

        // Indexed by the board's 1-based baud rate and parity codes.
        public static readonly string[] rs485BaudRates = { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" };
        public static readonly string[] rs485Parity = { "None", "Odd", "Even" };

        // Indexed by the instrument type byte the board reports.
        public static readonly string[] instrumentTypeStrings =
        {
            "None",
            "Panel meter",
            "Counter",
            "Timer",
            "Rate meter",
            "Transmitter"
        };

        // Property labels, in the order MainForm fills propertyValues.
        public static readonly string[] infoLabels =
        {
            "Module Type",
            "Firmware",
            "Port",
            "WiFi Signal Quality",
            "IP Address",
            "MAC Address",
            "Instrument Type",
            "RS-485 Status",
            "Number of Slaves",
            "RS-485 Address",
            "RS-485 Mode"
        };

        // Refresh timer interval in milliseconds.
        public const int refreshInterval = 2000;

        public const string discoverPrompt = "Connect a device with a network board to a USB port on this computer.\r\nThen click the 'Connect' button to discover and configure the network board.";
        public const string discoveredMsg = "Network board found.\r\nChange its settings below and click the matching Update button.";

        public const string noModuleFoundMsg = "No network board was found on the USB ports of this computer.\r\nCheck the cable and the power of the device, then try again.";
        public const string noModuleFoundTitle = "No Module Found";

        // The exception message is appended to this text.
        public const string usbCommErrorMsg = "Communication with the network board failed:\r\n";
        public const string usbCommErrorTitle = "USB Communication Error";

        public const string passwordSsidErrorMsg = "Both the WiFi name (SSID) and the password are required.";
        public const string passwordSsidErrorTitle = "WiFi Settings";

        // The port name stands between the two parts.
        public const string instrumentSetupMsg1 = "The network board on ";
        public const string instrumentSetupMsg2 = " will be switched to instrument setup mode, Instrument Setup will start and this program will close.\r\nContinue?";
        public const string instrumentSetupTitle = "Instrument Setup";

        public const string noHostFoundMsg = "No instrument answered the detection.\r\nCheck the instrument wiring, then connect again.";
        public const string noHostFoundTitle = "No Instrument Found";

        public const string errUpdateTypeMsg = "The board type could not be updated.";
    }
}
