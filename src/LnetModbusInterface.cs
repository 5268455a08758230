/*
 * Reads and writes the settings of a network module over a Modbus serial link, and keeps the
 * decoded values as text properties for display. Each Acquire method sends one or two requests
 * through one shared ModbusSerialComm and decodes the bytes in its Response at once, before the
 * next request replaces them. Some reads depend on earlier ones: the RS-485 status needs the
 * module type, and the device arrays and readings need the slave count and then each device's
 * decimal places. Write methods send registers, then trigger the module through CommandExec, which
 * writes a register and then a coil.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace Network_Setup
{

    /// <summary>
    /// The properties have private setters, so only the Acquire, Change and Update methods change
    /// them; until the matching method has run, strings and arrays are null.
    /// </summary>
    public class LnetModbusInterface
    {
        /// <summary>
        /// Every request goes to device address 1 over this one connection. Response holds only the
        /// reply to the latest request. The indexing used throughout puts register data from index
        /// 3, high byte first, so register k has its high byte at 3 + 2k and its low byte at 4 +
        /// 2k.
        /// </summary>
        ModbusSerialComm mbc = new ModbusSerialComm();


        //------------------ LNET Module Properties ---------------------
        public ushort ModuleTypeId { get; private set; }
        public string ModuleType { get; private set; }
        public string PortName { get; private set; }
        public string SSID { get; private set; }
        public string Password { get; private set; }
        public string WiFiSigQuality { get; private set; }
        public string IPAddress { get; private set; }
        public string StaticIPAddress { get; private set; }
        public string FirmwareRev { get; private set; }
        public string CacheMode { get; private set; }
        public UInt16 NumberOfSlaves { get; private set; }
        public string MacAddressTxt { get; private set; }
        public string Rs485StatusTxt { get; private set; } // Master, Slave or not installed
        public UInt16 Rs485Address { get; private set; }
        public string Rs485ModeTxt { get; private set; }
        /// <summary>
        /// AcquireDeviceData reallocates these arrays with NumberOfSlaves + 1 entries, and all of
        /// them share the same device index.
        /// </summary>
        public UInt16[] DeviceAddresses { get; private set; }
        public string[] DeviceTypes { get; private set; }
        public UInt16[] DeviceDecPoints { get; private set; }
        public string[] DeviceSignalCond { get; private set; }
        public string[] DeviceAlarmTxt { get; private set; }
        public string[] DeviceDisplayTxt { get; private set; }
        public string[] DevicePeakTxt { get; private set; }
        public string[] DeviceValleyTxt { get; private set; }
        public string[] DeviceItem2Txt { get; private set; }
        public string[] DeviceItem3Txt { get; private set; }

        /// <summary>
        /// The three flags overlap: 83 counts as Ethernet and RS-485, 85 and 87 count as WiFi and
        /// RS-485, and 80 sets none of them.
        /// </summary>
        public bool IsWiFiEnabled => ModuleTypeId >= 84 && ModuleTypeId <= 87;
        public bool IsRs485Enabled => ModuleTypeId == 83 || ModuleTypeId == 85 || ModuleTypeId == 87;
        public bool IsEthernet => ModuleTypeId == 81 || ModuleTypeId == 82 || ModuleTypeId == 83;

        /// <summary>
        /// Any open port is closed first. ScanPorts runs only if DiscoverPorts succeeds, and the
        /// result is true only when both succeed.
        /// </summary>
        public bool SerialConnect()
        {
            mbc.ClosePort();

            if (mbc.DiscoverPorts() && mbc.ScanPorts()) return true;
            else return false;
        }

        /// <summary>
        /// Order matters here. The module type must be read before AcquireRS485Status, and the
        /// slave count before AcquireDeviceData, which allocates the arrays and decimal places that
        /// AcquireReading fills and uses.
        /// </summary>
        public void AcquireAllProperties()
        {
            AcquireFirmwareRev();
            AcquirePortName();
            AcquireModuleType();
            AcquireIPAddr();
            AcquireSignalQuality();
            AcquireCredentials();
            AcquireCacheStatus();
            AcquireNumberOfSlaves();
            AcquireMACAddress();
            AcquireStaticIPAddr();
            AcquireRS485Status();
            AcquireDeviceData();
            AcquireReading();
        }

        public void AcquireCredentials()
        {
            mbc.FC03(1, 220, 32);   // device address, SSID start addr, 32 registers
            SSID = string.Empty;
            Password = string.Empty;

            // The 32 registers give 64 bytes at Response[3..66]. The first 32 are the SSID and the
            // next 32 the password, one character per byte, and each ends at its first zero byte
            // or after all 32 bytes.
            for (int i = 3; i < 35; ++i)
            {
                if (mbc.Response[i] == 0)
                    break;
                SSID += ((char)mbc.Response[i]).ToString();
            }
            for (int i = 35; i < 67; ++i)
            {
                // A zero byte ends the password, and with it the method.
                if (mbc.Response[i] == 0)
                    return;
                Password += ((char)mbc.Response[i]).ToString();
            }
        }

        public void AcquireIPAddr()
        {
            string strIPAddr = "";
            mbc.FC04(1, 246, 4); // Start IP addr is 246, 4 bytes of the IP address

            // Response is formatted like so and the address is at postion 4..10
            // p0 = 1
            // p1 = 0   Length bytes
            // p2 = 8
            // p3 = data responseLength
            // p4 = addr 1
            // p5 = 0
            // p6 = addr 2
            // p7 = 0
            // p8 = addr 3
            // p9 = 0
            // p10 = addr 4
            // p11 = 0
            strIPAddr = mbc.Response[4].ToString() + "." +
                mbc.Response[6].ToString() + "." +
                mbc.Response[8].ToString() + "." +
                mbc.Response[10].ToString();

            // Only the low byte of each of the four registers is used. An all-zero address is
            // stored as the no-connection text, not as digits.
            if (strIPAddr == "0.0.0.0")
                IPAddress = Globals.noNetworkConnection;
            else
                IPAddress = strIPAddr;
        }

        public void AcquireStaticIPAddr()
        {
            string strIPAddr = "";
            // Reads the holding registers that UpdateStaticIP writes, one octet in each register's
            // low byte, in the same layout that AcquireIPAddr decodes.
            mbc.FC03(1, 267, 4); // Start IP addr is 267, 4 bytes of the IP address

            // Response is formatted like so and the address is at postion 4..10
            // p0 = 1
            // p1 = 0   Length bytes
            // p2 = 8
            // p3 = data responseLength
            // p4 = addr 1
            // p5 = 0
            // p6 = addr 2
            // p7 = 0
            // p8 = addr 3
            // p9 = 0
            // p10 = addr 4
            // p11 = 0
            strIPAddr = mbc.Response[4].ToString() + "." +
                mbc.Response[6].ToString() + "." +
                mbc.Response[8].ToString() + "." +
                mbc.Response[10].ToString();

            if (strIPAddr == "0.0.0.0")
                StaticIPAddress = Globals.noNetworkConnection;
            else
                StaticIPAddress = strIPAddr;
        }


        public void AcquireSignalQuality()
        {
            // When the status is not the connected value, the quality register is not read at all.
            mbc.FC04(1, 245, 1); // connection status
            if (mbc.Response[4] != 123) // 123 is magic number indicating connected
            {
                WiFiSigQuality = Globals.noNetworkConnection;
                return;
            }

            mbc.FC04(1, 244, 1); // signal quality
            // A low byte under 100 is a rate, and 100 or more is an MCS index offset by 100: 54
            // gives "54 Mbps" and 105 gives "5 MCS".
            if (mbc.Response[4] < 100)
                WiFiSigQuality = string.Format("{0:D} Mbps", mbc.Response[4]);
            else
                WiFiSigQuality = string.Format("{0:D} MCS", mbc.Response[4] - 100);
        }

        void AcquireFirmwareRev()
        {
            mbc.FC04(1, 243, 1);   // Board type and LambdaNET Xi firmware revision are 243.
            // The high byte is the major part and the low byte the minor part, each padded to two
            // digits: bytes 1 and 7 give "01.07".
            FirmwareRev = mbc.Response[3].ToString("00") + "." + mbc.Response[4].ToString("00");
        }

        public void AcquireModuleType()
        {
            mbc.FC04(1, 242, 1);   // Module type is 242.
            // ModuleTypeId is stored even when no name is found, so the Is flags still use it.
            // Type 80 maps to the first name, so 85 gives moduleNameStrings[5]; a value beyond the
            // table, such as 0x20, gives "Unknown value 0x20".
            UInt16 type = (UInt16)((mbc.Response[3] << 8) | mbc.Response[4]);
            ModuleTypeId = type;
            if ((type >= 80) && (type < 80 + Globals.moduleNameStrings.Length))
            {
                ModuleType = Globals.moduleNameStrings[type - 80];
            }
            else
            {
                ModuleType = "Unknown value 0x" + type.ToString("X");
            }
        }

        public void AcquirePortName()
        {
            PortName = mbc.PortName;
        }

        public void AcquireCacheStatus()
        {
            // Reads one discrete input, number 7. The whole first data byte indexes the table, and
            // with one input Modbus pads the unused bits with zeros, so the byte is 0 or 1.
            mbc.FC02(1, 7, 1);
            byte type = mbc.Response[3];
            if (type < Globals.cacheModeStrings.Length)
            {
                CacheMode = Globals.cacheModeStrings[type];
            }
            else
            {
                CacheMode = "Unknown value 0x" + type.ToString("X");
            }
        }

        private string BitsToString(BitArray bits, int len)
        {
            string str = "";
            // Bits len down to 0 are written, which gives len + 1 characters with the highest bit
            // first: 0x13 with len 4 gives "10011".
            for (int i = len; i >= 0; i--)
            {
                str += bits[i] ? "1" : "0";
            }
            return str;
        }


        public void AcquireReading()
        {
            // Requires AcquireDeviceData to have run first. Each device block is 12 registers, or
            // 24 bytes, and the value named byteCount is what FC03 receives as its count, so two
            // slaves ask for 36 registers, or 72 bytes.
            int regCount = (NumberOfSlaves + 1) * 6;
            ushort byteCount = (ushort)(regCount * 2);
            mbc.FC03(1, 7000, byteCount);
            int p = 3;

            for (int i = 0; i < (NumberOfSlaves + 1); ++i)
            {
                // first we must break up the error-code bit codes
                byte bits = mbc.Response[p + 1];
                // Only the low five bits of the block's second byte are alarm flags, and BitArray
                // puts the byte's bit 0 at index 0.
                byte[] arr = new byte[1] { (byte)(bits & 0x1F) };
                BitArray bitArray = new BitArray(arr);

                DeviceAlarmTxt[i] = BitsToString(bitArray, 4); // the error code is 5 bits

                // Five signed 32-bit values follow, one every four bytes from p + 4, and each is
                // scaled by this device's decimal places.
                DeviceDisplayTxt[i] = ReadAndFormatInt32(p + 4, i);
                DevicePeakTxt[i] = ReadAndFormatInt32(p + 8, i);
                DeviceValleyTxt[i] = ReadAndFormatInt32(p + 12, i);
                DeviceItem2Txt[i] = ReadAndFormatInt32(p + 16, i);
                DeviceItem3Txt[i] = ReadAndFormatInt32(p + 20, i);
                p += 24; // point p to the next reading block 
            }
        }

        public void AcquireNumberOfSlaves()
        {
            mbc.FC04(1, 102, 1);
            // Only the register's low byte is kept, so the count ranges from 0 to 255.
            NumberOfSlaves = mbc.Response[4];
        }


        public void AcquireMACAddress()
        {
            mbc.FC04(1, 233, 6);    // Although the MAC address is 6 octets total the response is 4..14
            // Each octet is the low byte of one of six registers. When the read fails,
            // MacAddressTxt keeps its earlier value, or stays null if it was never read.
            if (mbc.Success)
            {
                byte b0 = mbc.Response[4];
                byte b1 = mbc.Response[6];
                byte b2 = mbc.Response[8];
                byte b3 = mbc.Response[10];
                byte b4 = mbc.Response[12];
                byte b5 = mbc.Response[14];
                MacAddressTxt = b0.ToString("X2") + ":" + b1.ToString("X2") + ":" + b2.ToString("X2") + ":" + b3.ToString("X2") + ":" + b4.ToString("X2") + ":" + b5.ToString("X2");
            }
        }

        public void AcquireRS485Status()
        {
            // Uses ModuleTypeId, so AcquireModuleType must run first. Without RS-485, the three
            // properties get their not-installed values and no request is sent.
            if (IsRs485Enabled)
            {
                mbc.FC02(1, 8, 2); // coils 8 and 9
                byte bits = mbc.Response[3];
                // If either input 8 or input 9 is set, the module is master; if both are clear, it
                // is slave.
                if ((bits & 0x03) != 0)
                {
                    Rs485StatusTxt = "Master";
                }
                else
                {
                    Rs485StatusTxt = "Slave";
                }


                // The four registers hold, in their low bytes, the instrument address, a baud-rate
                // code, a parity code and the stop bits. The address is kept only in slave mode.
                mbc.FC03(1, 253, 4);    // Start RS485 instrument address using 16-bit, 2-byte register
                if (Rs485StatusTxt == "Slave")
                {
                    Rs485Address = mbc.Response[4];
                }
                else
                {
                    Rs485Address = 0;
                }

                byte br = mbc.Response[6];
                byte par = mbc.Response[8];
                byte stopBits = mbc.Response[10];

                string parms = "";
                // Baud and parity codes are 1-based table indexes, and 0 or a code past the table
                // is reported in hex: codes 2 and 1 with one stop bit give rs485BaudRates[1] + ","
                // + rs485Parity[0] + ",1".
                if (br <= 0 || br > Globals.rs485BaudRates.Length)
                    parms += "Unknown BR " + br.ToString("X");
                else
                    parms += Globals.rs485BaudRates[br - 1];

                if (par <= 0 || par > Globals.rs485Parity.Length)
                    parms += ",Unknown parity " + par.ToString("X");
                else
                    parms += "," + Globals.rs485Parity[par - 1];

                parms += "," + stopBits.ToString();
                Rs485ModeTxt = parms;
            }
            else
            {
                Rs485StatusTxt = "not installed";
                Rs485Address = 0;
                Rs485ModeTxt = "";
            }
        }

        public void AcquireDeviceData()
        {
            // Each device, counting the slaves plus one, has 4 registers, or 8 bytes. Its address,
            // type code, decimal code and signal-conditioning code sit in the low bytes at offsets
            // 4, 6, 8 and 10 of its block.
            int num = NumberOfSlaves + 1;
            int numberOfBytesPerInstr = 8;
            mbc.FC04(1, 103, (ushort)(4 * num));   // Start instr #1 addr is 103, 4 registers x (num_slaves+1)
            // All ten arrays are replaced on every call, so readings from an earlier
            // AcquireReading are gone until it runs again.
            DeviceAddresses = new UInt16[num];
            DeviceTypes = new string[num];
            DeviceDecPoints = new UInt16[num];
            DeviceSignalCond = new string[num];
            DeviceAlarmTxt = new string[num];
            DeviceDisplayTxt = new string[num];
            DevicePeakTxt = new string[num];
            DeviceValleyTxt = new string[num];
            DeviceItem2Txt = new string[num];
            DeviceItem3Txt = new string[num];

            for (int i = 0; i < num; i++)
            {
                // Device address
                DeviceAddresses[i] = mbc.Response[4 + (i * numberOfBytesPerInstr)];

                byte type = mbc.Response[6 + (i * numberOfBytesPerInstr)];
                if (type < Globals.instrumentTypeStrings.Length)
                {
                    DeviceTypes[i] = Globals.instrumentTypeStrings[type];
                }
                else
                {
                    DeviceTypes[i] = "Unknown value 0x" + type.ToString("X");
                }

                // Decimal position is 1 higher than instrument display, 1 = 0, etc
                byte val = mbc.Response[8 + (i * numberOfBytesPerInstr)];
                // A code of 3 means 2 decimal places. A code of 0 leaves the new array's default
                // of 0.
                if (val > 0)
                {
                    DeviceDecPoints[i] = (ushort)(val - 1);
                }

                byte sigCond = mbc.Response[10 + (i * numberOfBytesPerInstr)];
                // Codes 2 and 34 both map to RMS, and any unlisted code is shown in hex.
                switch (sigCond)
                {
                    case 1:
                        DeviceSignalCond[i] = "DC, TC/RTD";
                        break;
                    case 2:
                        DeviceSignalCond[i] = "RMS";
                        break;
                    case 3:
                        DeviceSignalCond[i] = "Load Cell";
                        break;
                    case 34:
                        DeviceSignalCond[i] = "RMS";
                        break;
                    case 49:
                        DeviceSignalCond[i] = "TC";
                        break;
                    case 65:
                        DeviceSignalCond[i] = "RTD or Ohms";
                        break;
                    default:
                        DeviceSignalCond[i] = "Unknown value 0x" + sigCond.ToString("X");
                        break;
                }
            }
        }

        public void ChangeCredentials(string ssid, string password)
        {
            // WiFi module credentials are a total of 64 bytes with 32 bytes each for ssid and password register space
            // The credential strings are terminated with NULL, thus provide our own NULL, if they are shorter
            // than holding registers

            System.Collections.Generic.List<UInt16> credentials = new System.Collections.Generic.List<UInt16>();
            // The buffer is zero-filled. A string shorter than 32 chars therefore stays
            // null-terminated, and a string of exactly 32 chars has no terminator. A string longer
            // than 32 or null throws, so the SSID cannot spill into the password's registers.
            char[] buf = new char[64];

            if (ssid.Length > 32) throw new ArgumentOutOfRangeException(nameof(ssid));
            ssid.CopyTo(0, buf, 0, ssid.Length);
            // A password longer than 32 characters makes CopyTo throw, because it would run past
            // the 64-character buffer; this happens before anything is sent.
            password.CopyTo(0, buf, 32, password.Length);

            // Two characters go into each register, the first in the high byte. An SSID of "AB"
            // gives 0x4142 and then 0x0000, and the password starts at the 17th register.
            for (int i = 0, j = 0; i < 32; ++i)
            {
                UInt16 word = (UInt16)(buf[j++] << 8);
                word |= buf[j++];
                credentials.Add(word);
            }
            // All 32 registers are written from 220, the block AcquireCredentials reads. SSID and
            // Password are then set without checking mbc.Success.
            mbc.FC10(1, 220, credentials);

            CommandExec(528);
            WaitMilliSeconds(100);

            SSID = ssid;
            Password = password;
        }

        public void ChangeCacheMode(bool mode)
        {
            // Nothing is read back, so CacheMode keeps its last acquired value until
            // AcquireCacheStatus runs again.
            if (mode)
                CommandExec(540);
            else
                CommandExec(539);

            WaitMilliSeconds(100);
        }

        public bool DetectHost()
        {
            CommandExec(531);

            // the next task relies on the previous
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            var timeout = TimeSpan.FromSeconds(15);

            while (true)    // wait for host detect in process to complete
            {
                // Polls inputs 14 to 17 with no pause between requests, and the mask 9 keeps
                // inputs 14 and 17. Both clear means success and 17 alone means failure; while 14
                // is set, polling goes on for up to 15 seconds.
                mbc.FC02(1, 14, 4);
                int state = mbc.Response[3] & 9;
                if (state == 0)
                    return true;
                if (state == 8)
                    return false;

                if (watch.Elapsed.CompareTo(timeout) > 0)
                {
                   return false;
                }
            }
        }

        public bool DetectSlaves()
        {
            CommandExec(532);

            // the next task relies on the previous
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            var timeout = TimeSpan.FromSeconds(15);

            while (true)    // wait for slave detect in process to complete
            {
                // Same pattern on inputs 15 to 17, where the mask 5 keeps inputs 15 and 17: 0
                // means success, 4 means failure, and while 15 is set, polling goes on for up to
                // 15 seconds.
                mbc.FC02(1, 15, 3);
                int state = mbc.Response[3] & 5;
                if (state == 0)
                    return true;
                if (state == 4)
                    return false;

                if (watch.Elapsed.CompareTo(timeout) > 0)
                {
                    return false;
                }
            }
        }

        public bool SetBoardType(UInt16 boardType)
        {
            // Only codes that AcquireModuleType can name are accepted, from 80 up to 80 plus the
            // table length minus one.
            if (boardType < 80 || boardType > 80 + Globals.moduleNameStrings.Length - 1)
            {
                throw new ArgumentOutOfRangeException("Board type 0x" + boardType.ToString("X") + " should be between 0x50 and 0x" + (80 + Globals.moduleNameStrings.Length - 1).ToString("X"));
            }

            // If writing register 215 fails, the command coil is never set; otherwise the result
            // is the success of that coil write.
            mbc.FC06(1, 215, boardType);
            if (!mbc.Success)
            {
                return false;
            }

            CommandExec(544);
            return mbc.Success;
        }

        public bool UpdateIPFromDHCP()
        {
            // mbc.Success reflects only the most recent request, which is the coil write inside
            // CommandExec.
            CommandExec(543);
            return mbc.Success;
        }

        public bool SwitchToMainInstrSetupMode()
        {
            CommandExec(535);
            return mbc.Success;
        }

        public bool SwitchToSlaveInstrSetupMode()
        {
            CommandExec(542);
            return mbc.Success;
        }

        public void UpdateStaticIP(string ipAddr)
        {
            IPAddress ip;

            if (System.Net.IPAddress.TryParse(ipAddr, out ip)) // parse to see if it matches the correct format
            {
                byte[] arr = ip.GetAddressBytes();
                System.Collections.Generic.List<UInt16> ipAddress = new System.Collections.Generic.List<UInt16>();

                // IPv6 text also parses but yields 16 bytes, so only IPv4 addresses are written.
                // Text that does not parse is ignored without any error.
                if (arr.Length != 4)
                {
                    return;
                }

                for (int i = 0; i < arr.Length; ++i)
                {
                    ipAddress.Add(arr[i]);
                }

                mbc.FC10(1, 267, ipAddress); // IP address written into holding registers from the register 267 

                CommandExec(545);
                WaitMilliSeconds(100);
                StaticIPAddress = ipAddr;
            }
        }

        public void UpdateMacAddress(string macAddress)
        {
            // byte.Parse throws for a part that is not hex or is above FF, and it does so before
            // anything is sent.
            string[] subStrings = macAddress.Split(new char[] { ':', '-' });
            // Twelve hex digits without separators are taken as six pairs.
            if (subStrings.Length == 1 && macAddress.Length == 12)
                subStrings = Enumerable.Range(0, 6).Select(i => macAddress.Substring(2 * i, 2)).ToArray();
            System.Collections.Generic.List<UInt16> value = new System.Collections.Generic.List<UInt16>();

            foreach (string substr in subStrings)
            {
                byte octet = byte.Parse(substr, System.Globalization.NumberStyles.HexNumber);
                value.Add(octet);
            }

            // Six registers are written from 261. The text is stored as it was given, so its form
            // may differ from the one AcquireMACAddress builds.
            if (value.Count == 6)
            {
                mbc.FC10(1, 261, value);
                CommandExec(546);
                WaitMilliSeconds(100);
                MacAddressTxt = macAddress;
            }
        }

        void CommandExec(UInt16 coilCommand)
        {
            // Every command writes 0x55 to register 216 first and then sets the coil whose address
            // is the command number.
            mbc.FC06(1, 216, 0x55);   // write a register to do the command execution
            mbc.FC05(1, coilCommand, true);
        }

        int ReadInt32(int offset)  // HI-word LO-word, HI-byte LO-byte
        {
            // The response is big-endian with the high word first, so all four bytes are reversed
            // for the little-endian ToInt32.
            byte[] int4 = new byte[4] { mbc.Response[offset + 3], mbc.Response[offset + 2], mbc.Response[offset + 1], mbc.Response[offset + 0] };
            // Bytes 00 00 30 39 at offset onward give 12345.
            return BitConverter.ToInt32(int4, 0);
        }

        string ReadAndFormatInt32(int offset, int devIdx)
        {
            int val = ReadInt32(offset);
            // Needs DeviceDecPoints from AcquireDeviceData. The value is divided by 10 to the
            // power of the decimal places and printed with that many digits: 12345 with 2 places
            // gives "123.45".
            return (val / Math.Pow(10, DeviceDecPoints[devIdx])).ToString("F" + DeviceDecPoints[devIdx].ToString());
        }

        float ReadFp32(int offset)
        {
            // Uses the same byte reversal as ReadInt32 and reads the bytes as an IEEE
            // single-precision value.
            byte[] fp4 = new byte[4] { mbc.Response[offset + 3], mbc.Response[offset + 2], mbc.Response[offset + 1], mbc.Response[offset + 0] };
            return BitConverter.ToSingle(fp4, 0);
        }

        string ReadAndFormatFp32(int offset, int devIdx)
        {
            float val = ReadFp32(offset);
            // Prints with the device's decimal places but does not scale, unlike
            // ReadAndFormatInt32.
            return val.ToString("F" + DeviceDecPoints[devIdx].ToString());
        }

        /// <summary>
        /// Wait specified time in milliseconds.
        /// </summary>
        void WaitMilliSeconds(int ms)
        {
            System.Diagnostics.Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();
            stopWatch.Reset();
            stopWatch.Start();

            // Busy-waits while it pumps window messages, so the UI keeps responding and event
            // handlers can run during the wait.
            while (stopWatch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
            }
        }
    }
}
