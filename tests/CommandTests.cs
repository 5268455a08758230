/*
 * Runs the board commands through LnetModbusInterface against the simulated board and checks each
 * result by reading it back. Each command coil on the board acts only after the unlock value 0x55
 * has been written to holding register 216, and one unlock covers one command, so tests that send
 * two commands in a row also exercise re-unlocking. One test drives MainForm itself: it clicks
 * Connect and checks that the MAC update button follows the text typed.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Network_Setup.Tests
{
    /// <summary>
    /// The board's commands (jobs 5 to 13) through LnetModbusInterface, as MainForm's buttons call
    /// it, on the simulated board: each result is read back from what the board then holds.
    /// </summary>
    public class CommandTests
    {
        [Fact]
        public void WiFiCredentialsAreReadBack()
        {
            using (new SimulatedBoard("85", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();
                // The 32 characters fill the SSID text area completely: 16 registers from 220, two
                // characters per register. The trailing 'x' shows that the last character survives
                // the round trip.
                string ssid = new string('S', 31) + "x";

                board.ChangeCredentials(ssid, "new password");
                board.AcquireCredentials();

                Assert.Equal(ssid, board.SSID);
                Assert.Equal("new password", board.Password);
            }
        }

        [Fact]
        public void CacheModeIsKept()
        {
            using (new SimulatedBoard("85", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                // On the board the cache mode is discrete input 7. Coil 540 sets it and coil 539
                // clears it. cacheModeStrings is indexed by that input, so true reads back as
                // entry 1 and false as entry 0.
                board.ChangeCacheMode(Globals.allValuesMode);
                board.AcquireCacheStatus();
                Assert.Equal(Globals.cacheModeStrings[1], board.CacheMode);

                board.ChangeCacheMode(Globals.measurementOnlyMode);
                board.AcquireCacheStatus();
                Assert.Equal(Globals.cacheModeStrings[0], board.CacheMode);
            }
        }

        [Theory]
        [InlineData("ok", true)]
        [InlineData("fail", false)]
        public void DetectReportsWhetherMainAndSlavesAnswer(string detect, bool found)
        {
            // Type 87 with two slaves. A detect command raises busy input 14 (main) or 15 (slaves)
            // and ends on the third read of that input. Input 17 then tells whether anything
            // answered. With "fail", both detects end with input 17 set.
            using (new SimulatedBoard("87", "2", detect))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                Assert.Equal(found, board.DetectHost());
                Assert.Equal(found, board.DetectSlaves());
            }
        }

        [Fact]
        public void BoardTypeChangesTheBoardsKind()
        {
            using (new SimulatedBoard("85", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                // The board's coil 544 copies holding register 215 into input register 242.
                // ModuleType is then looked up as moduleNameStrings[83 - 80], which is "Ethernet +
                // RS-485 (83)".
                Assert.True(board.SetBoardType(83));
                board.AcquireModuleType();

                Assert.Equal(Globals.moduleNameStrings[3], board.ModuleType);
                Assert.True(board.IsEthernet && board.IsRs485Enabled && !board.IsWiFiEnabled);
            }
        }

        [Fact]
        public void BoardTypeOutsideTheListIsRefusedBeforeSending()
        {
            using (new SimulatedBoard("85", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                // The type table ends at 87, so 88 has no entry. The exception comes before
                // anything is written, which is why input register 242 still holds 85 afterwards.
                Assert.Throws<ArgumentOutOfRangeException>(() => board.SetBoardType(88));
                board.AcquireModuleType();

                Assert.Equal(85, board.ModuleTypeId);
            }
        }

        [Fact]
        public void StaticIPIsReadBackAndIPv6WritesNothing()
        {
            using (new SimulatedBoard("81", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                board.UpdateStaticIP("192.0.2.99");
                // The IPv6 text leaves holding registers 267..270 unchanged. The address read back
                // is therefore the one written just before it.
                board.UpdateStaticIP("2001:db8::1");
                board.AcquireStaticIPAddr();

                Assert.Equal("192.0.2.99", board.StaticIPAddress);
            }
        }

        [Theory]
        [InlineData("0a-1b-2c-3d-4e-5f")]
        [InlineData("0A1B2C3D4E5F")]
        public void MacAddressIsAppliedByTheBoard(string typed)
        {
            using (new SimulatedBoard("81", "0"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                // The dashed lowercase form and the bare hex form must both yield the same six
                // bytes. On the board, coil 546 copies the low byte of holding registers 261..266
                // into input registers 233..238, which is where the MAC is read from.
                board.UpdateMacAddress(typed);
                board.AcquireMACAddress();

                Assert.Equal("0A:1B:2C:3D:4E:5F", board.MacAddressTxt);
            }
        }

        [Fact]
        public void UpdateMacIsEnabledOnlyForAWholeMac()
        {
            using (new SimulatedBoard("81", "0"))
            using (MainForm form = new MainForm())
            {
                form.Show();
                ((Button)form.Controls.Find("ConnectToLNETxButton", true)[0]).PerformClick();
                // The MAC is typed into the text box that the form names WiFiPassword.
                TextBox mac = (TextBox)form.Controls.Find("WiFiPassword", true)[0];
                Button update = (Button)form.Controls.Find("UpdateMACButton", true)[0];

                // Six colon-separated pairs enable the button. A seventh pair, or a leading
                // character before twelve hex digits, disables it again.
                mac.Text = "0A:1B:2C:3D:4E:5F";
                Assert.True(update.Enabled);
                mac.Text = "0A:1B:2C:3D:4E:5F:77";
                Assert.False(update.Enabled);
                mac.Text = "x0A1B2C3D4E5F";
                Assert.False(update.Enabled);
            }
        }

        [Fact]
        public void InstrumentSetupModesAreAccepted()
        {
            using (new SimulatedBoard("85", "2"))
            {
                LnetModbusInterface board = SimulatedBoard.Connect();

                // The board accepts the instrument setup command coils 535 and 542 but changes no
                // state for them. Success of each switch is therefore all that can be checked.
                Assert.True(board.SwitchToMainInstrSetupMode());
                Assert.True(board.SwitchToSlaveInstrSetupMode());
            }
        }
    }
}
