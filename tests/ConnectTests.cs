/*
 * Checks what a connect reads from the simulated board for WiFi, Ethernet and RS-485 boards, and
 * what a later refresh changes. Every read of the instruments' reading registers (holding
 * registers from 7000) moves each measure by its step: 3 for the main instrument, 4 and 5 for
 * slaves 1 and 2. Peak and valley follow the measure. Connect already performs one such read, so
 * the first values seen are already one step on. A board that has not joined a network shows
 * noNetworkConnection in place of its address.
 */
using Xunit;

namespace Network_Setup.Tests
{
    /// <summary>
    /// Connect and refresh (jobs 3 and 4) through LnetModbusInterface, as MainForm calls it, on
    /// the simulated board.
    /// </summary>
    public class ConnectTests
    {
        [Fact]
        public void ConnectReadsWiFiRs485Board()
        {
            using (new SimulatedBoard("85", "2", "ok", "instr0=7,1,2,49,-12345"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                // The simulated board is reached through a pseudo-terminal at /dev/ttyUSB0.
                Assert.Equal("/dev/ttyUSB0", board.PortName);
                Assert.Equal(Globals.moduleNameStrings[5], board.ModuleType);
                Assert.True(board.IsWiFiEnabled && board.IsRs485Enabled && !board.IsEthernet);
                // The board's input register 243 holds 0x0201, which is shown as "02.01".
                Assert.Equal("02.01", board.FirmwareRev);
                // Type 85 is a WiFi board, so it joins at power-up. It has an SSID in register
                // 220, so it shows the ip setting's default address.
                Assert.Equal("192.0.2.20", board.IPAddress);
                Assert.Equal("7 MCS", board.WiFiSigQuality);
                Assert.Equal("BoardNet", board.SSID);
                Assert.Equal("board-secret", board.Password);
                Assert.Equal(Globals.cacheModeStrings[0], board.CacheMode);
                Assert.Equal("02:00:5E:10:20:30", board.MacAddressTxt);
                Assert.Equal("192.0.2.50", board.StaticIPAddress);
                Assert.Equal("Master", board.Rs485StatusTxt);
                // Baud code 4 and parity code 1 are 1-based indexes, giving rs485BaudRates[3]
                // "9600" and rs485Parity[0] "None". Stop bits are 1.
                Assert.Equal("9600,None,1", board.Rs485ModeTxt);
                Assert.Equal(2, board.NumberOfSlaves);
                // The main instrument's address 7 comes from instr0. Slaves 1 and 2 use the
                // default address i + 1.
                Assert.Equal(new ushort[] { 7, 2, 3 }, board.DeviceAddresses);
                Assert.Equal(new[] { Globals.instrumentTypeStrings[1], Globals.instrumentTypeStrings[2], Globals.instrumentTypeStrings[3] }, board.DeviceTypes);
                // The board stores decimals + 1. The values read back here are the configured
                // decimals 2, 1 and 2.
                Assert.Equal(new ushort[] { 2, 1, 2 }, board.DeviceDecPoints);
                Assert.Equal(new[] { "TC", "RMS", "Load Cell" }, board.DeviceSignalCond);
                // The first read of the readings moves each measure by one step (3, 4 and 5).
                Assert.Equal(new[] { (-123.42).ToString("F2"), 350.4.ToString("F1"), 60.05.ToString("F2") }, board.DeviceDisplayTxt);
                Assert.Equal((-123.42).ToString("F2"), board.DevicePeakTxt[0]);
                Assert.Equal((-123.45).ToString("F2"), board.DeviceValleyTxt[0]);
                // Item 2 is stored as measure / 2 and item 3 as measure * 2. From -12345 that
                // gives -6172 (integer division truncates toward zero) and -24690.
                Assert.Equal((-61.72).ToString("F2"), board.DeviceItem2Txt[0]);
                Assert.Equal((-246.90).ToString("F2"), board.DeviceItem3Txt[0]);
                Assert.Equal("00000", board.DeviceAlarmTxt[0]);
            }
        }

        [Fact]
        public void ConnectReadsEthernetBoard()
        {
            using (new SimulatedBoard("81", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                Assert.Equal(Globals.moduleNameStrings[1], board.ModuleType);
                Assert.True(board.IsEthernet && !board.IsWiFiEnabled && !board.IsRs485Enabled);
                // Type 81 is plain Ethernet, with no RS-485 in its module name.
                Assert.Equal("not installed", board.Rs485StatusTxt);
                Assert.Equal("192.0.2.50", board.StaticIPAddress);
                Assert.Equal("02:00:5E:10:20:30", board.MacAddressTxt);
                Assert.Equal(0, board.NumberOfSlaves);
                Assert.Single(board.DeviceDisplayTxt);
            }
        }

        [Fact]
        public void ConnectWithoutBoardFindsNothing()
        {
            SimulatedBoard.Stop();

            Assert.False(new LnetModbusInterface().SerialConnect());
        }

        [Fact]
        public void ConnectSkipsAPortAnsweringAnUnknownBoardId()
        {
            // Type id 97 lies outside 80..87, the range that moduleNameStrings covers through
            // index id - 80. A port answering with it does not count as a board.
            using (new SimulatedBoard("97", "0"))
            {
                Assert.False(new LnetModbusInterface().SerialConnect());
            }
        }

        [Fact]
        public void Rs485BoardWithoutSlavesIsASlaveWithItsAddress()
        {
            using (new SimulatedBoard("87", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                // With no slaves the board leaves input 8 clear, so it is not master. Its RS-485
                // address comes from holding register 253.
                Assert.Equal("Slave", board.Rs485StatusTxt);
                Assert.Equal(1, board.Rs485Address);
            }
        }

        [Fact]
        public void RefreshShowsTheMovedMeasure()
        {
            using (new SimulatedBoard("85", "1"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();
                string first = board.DeviceDisplayTxt[1];

                // Slave 1 starts at 3500 with step 4. Connect's read gives 3504, and this refresh
                // gives 3508. Peak follows to 350.8, while valley keeps the starting 350.0.
                board.AcquireReading();

                Assert.Equal(350.4.ToString("F1"), first);
                Assert.Equal(350.8.ToString("F1"), board.DeviceDisplayTxt[1]);
                Assert.Equal(350.8.ToString("F1"), board.DevicePeakTxt[1]);
                Assert.Equal(350.0.ToString("F1"), board.DeviceValleyTxt[1]);
            }
        }

        [Fact]
        public void RefreshOnEthernetTakesTheDhcpAddress()
        {
            using (new SimulatedBoard("83", "0", "ok", "ip=192.0.2.77"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();
                // Type 83 is Ethernet, so the board does not join at power-up. Input registers
                // 246..249 stay zero until a command makes it show its address.
                Assert.Equal(Globals.noNetworkConnection, board.IPAddress);

                Assert.True(board.UpdateIPFromDHCP());
                board.AcquireIPAddr();

                Assert.Equal("192.0.2.77", board.IPAddress);
            }
        }

        [Fact]
        public void BoardWithoutNetworkShowsNoConnection()
        {
            using (new SimulatedBoard("84", "0", "ok", "ip=0.0.0.0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                Assert.Equal(Globals.noNetworkConnection, board.IPAddress);
                Assert.Equal(Globals.noNetworkConnection, board.WiFiSigQuality);
            }
        }
    }
}
