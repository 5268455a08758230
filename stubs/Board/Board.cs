// Stand-in for the network board, a device that is not here. It speaks Modbus RTU as unit 1 on
// stdin/stdout (socat puts it behind a pseudo-terminal at /dev/ttyUSB0) and holds the registers,
// inputs and command coils of the board map in ../shared/NOTES.md, numbered 1-based as the
// program passes them (the wire carries number - 1).
//
// Settings, as name=value pairs separated by spaces in the environment variable BOARD_SETTINGS:
//   type=85          board type id (input register 242)
//   slaves=2         number of slaves, 0..9
//   detect=ok|fail   whether the main instrument and the slaves answer a detect command
//   ip=192.0.2.20    the address the network gives the board; 0.0.0.0 for no network
//   instrN=address,type,decimals,signal,measure   instrument N (0 = main)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Network_Setup;

namespace Board
{
    public static class Program
    {
        public static void Main()
        {
            Board board = new Board((Environment.GetEnvironmentVariable("BOARD_SETTINGS") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();

            while (true)
            {
                // Requests are framed by their function code: 8 bytes for 01..06, and 7 + byte
                // count + 2 for 0F and 10.
                List<byte> frame = new List<byte>();
                if (!Read(input, frame, 2)) return;
                int length = 8;
                if (frame[1] == 0x0F || frame[1] == 0x10)
                {
                    if (!Read(input, frame, 5)) return;
                    length = 7 + frame[6] + 2;
                }
                if (!Read(input, frame, length - frame.Count)) return;

                List<byte> reply = board.Handle(frame);
                if (reply != null)
                {
                    output.Write(reply.ToArray(), 0, reply.Count);
                    output.Flush();
                }
            }
        }

        private static bool Read(Stream input, List<byte> frame, int count)
        {
            for (int i = 0; i < count; i++)
            {
                int b = input.ReadByte();
                if (b < 0) return false;
                frame.Add((byte)b);
            }
            return true;
        }
    }

    public class Board
    {
        private const int Unlock = 216;
        private static readonly int[] signalCodes = { 1, 2, 3, 34, 49, 65 };

        private readonly ushort[] inputRegisters = new ushort[65537];
        private readonly ushort[] holdingRegisters = new ushort[65537];
        private readonly bool[] inputs = new bool[65537];
        private readonly bool[] coils = new bool[65537];

        private readonly int slaves;
        private readonly bool detectAnswers;
        private readonly byte[] networkAddress;
        private readonly int[] measure, peak, valley, step;

        // Polls of the busy input left before a detect command is done: [0] main, [1] slaves.
        private readonly int[] detectPolls = new int[2];

        public Board(string[] args)
        {
            Dictionary<string, string> settings = args.Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
            string Setting(string name, string fallback) => settings.TryGetValue(name, out string v) ? v : fallback;

            ushort type = ushort.Parse(Setting("type", "85"));
            slaves = Math.Min(9, int.Parse(Setting("slaves", "2")));
            detectAnswers = Setting("detect", "ok") == "ok";
            networkAddress = Setting("ip", "192.0.2.20").Split('.').Select(byte.Parse).ToArray();

            int count = slaves + 1;
            measure = new int[count]; peak = new int[count]; valley = new int[count]; step = new int[count];
            inputRegisters[102] = (ushort)slaves;
            for (int i = 0; i < count; i++)
            {
                int[] instr = Setting("instr" + i, string.Join(",", i + 1, 1 + i % 5, i % 3, signalCodes[i % signalCodes.Length], 1000 + 2500 * i))
                    .Split(',').Select(int.Parse).ToArray();
                inputRegisters[103 + 4 * i] = (ushort)instr[0];
                inputRegisters[104 + 4 * i] = (ushort)instr[1];
                inputRegisters[105 + 4 * i] = (ushort)(instr[2] + 1);
                inputRegisters[106 + 4 * i] = (ushort)instr[3];
                measure[i] = peak[i] = valley[i] = instr[4];
                step[i] = 3 + i;
                SetInt32(7008 + 12 * i, instr[4] / 2);   // item 2
                SetInt32(7010 + 12 * i, instr[4] * 2);   // item 3
            }
            StoreReadings();

            byte[] mac = { 0x02, 0x00, 0x5E, 0x10, 0x20, 0x30 };
            for (int i = 0; i < 6; i++) inputRegisters[233 + i] = mac[i];
            inputRegisters[242] = type;
            inputRegisters[243] = 0x0201;
            inputRegisters[244] = 107;
            WriteText(220, "BoardNet");
            WriteText(236, "board-secret");
            holdingRegisters[253] = 1;   // RS-485 address
            holdingRegisters[254] = 4;   // baud code
            holdingRegisters[255] = 1;   // parity code
            holdingRegisters[256] = 1;   // stop bits
            inputs[8] = slaves > 0;      // a board with slaves is the RS-485 master
            byte[] staticIp = { 192, 0, 2, 50 };
            for (int i = 0; i < 4; i++) holdingRegisters[267 + i] = staticIp[i];

            // A WiFi board joins its network at power-up, an Ethernet board waits for a DHCP
            // refresh.
            if (type >= 84 && type <= 87) JoinWiFi();
        }

        public List<byte> Handle(List<byte> request)
        {
            if (request[0] != 1) return null;
            byte function = request[1];
            if (!CRC.CheckCRC(request)) return Reply(1, 0x08, function);

            int start = (request[2] << 8 | request[3]) + 1;
            int value = request[4] << 8 | request[5];
            if (function != 0x05 && function != 0x06 && start + value > inputs.Length) return Reply(1, (byte)(function | 0x80), 2);

            switch (function)
            {
                case 0x01:
                case 0x02:
                    if (function == 0x02) PollDetect(start, value);
                    return Reply(new byte[] { 1, function }.Concat(PackBits(function == 0x01 ? coils : inputs, start, value)).ToArray());
                case 0x03:
                case 0x04:
                    if (function == 0x03 && start <= 7000 + 12 * slaves && start + value > 7000) StepReadings();
                    ushort[] registers = function == 0x03 ? holdingRegisters : inputRegisters;
                    List<byte> data = new List<byte> { 1, function, (byte)(value * 2) };
                    for (int i = 0; i < value; i++)
                    {
                        data.Add((byte)(registers[start + i] >> 8));
                        data.Add((byte)registers[start + i]);
                    }
                    return Reply(data.ToArray());
                case 0x05:
                    if (value != 0xFF00 && value != 0) return Reply(1, 0x85, 3);
                    if (!WriteCoil(start, value != 0)) return Reply(1, 0x85, 3);
                    return Reply(request.Take(6).ToArray());
                case 0x06:
                    holdingRegisters[start] = (ushort)value;
                    return Reply(request.Take(6).ToArray());
                case 0x0F:
                    if (request[6] != (value + 7) / 8) return Reply(1, 0x8F, 3);
                    for (int i = 0; i < value; i++)
                    {
                        if (!WriteCoil(start + i, (request[7 + i / 8] >> (i % 8) & 1) != 0)) return Reply(1, 0x8F, 3);
                    }
                    return Reply(request.Take(6).ToArray());
                case 0x10:
                    if (request[6] != value * 2) return Reply(1, 0x90, 3);
                    for (int i = 0; i < value; i++)
                    {
                        holdingRegisters[start + i] = (ushort)(request[7 + 2 * i] << 8 | request[8 + 2 * i]);
                    }
                    return Reply(request.Take(6).ToArray());
                default:
                    return Reply(1, (byte)(function | 0x80), 1);
            }
        }

        // A command coil acts only right after the unlock value 0x55 in register 216, which it
        // uses up. Other coils are plain storage.
        private bool WriteCoil(int coil, bool on)
        {
            if (coil < 528 || coil > 546)
            {
                coils[coil] = on;
                return true;
            }
            if (!on) return true;
            if (holdingRegisters[Unlock] != 0x55) return false;
            holdingRegisters[Unlock] = 0;

            switch (coil)
            {
                case 528: JoinWiFi(); break;
                case 531: StartDetect(0); break;
                case 532: StartDetect(1); break;
                case 535:
                case 542: break;   // instrument setup mode: the board hands its port to the instrument
                case 539: inputs[7] = false; break;
                case 540: inputs[7] = true; break;
                case 543: ShowAddress(true); break;
                case 544: inputRegisters[242] = holdingRegisters[215]; break;
                case 545: break;   // the static IP in 267..270 is kept as the board's own
                case 546: for (int i = 0; i < 6; i++) inputRegisters[233 + i] = (byte)holdingRegisters[261 + i]; break;
                default: return false;
            }
            return true;
        }

        // The board joins the network named in 220..235 when it has one to join.
        private void JoinWiFi()
        {
            bool joined = (holdingRegisters[220] >> 8) != 0 && networkAddress.Any(b => b != 0);
            inputRegisters[245] = (ushort)(joined ? 123 : 0);
            ShowAddress(joined);
        }

        // Input registers 246..249 hold the address the network gave the board, or zeros.
        private void ShowAddress(bool connected)
        {
            for (int i = 0; i < 4; i++) inputRegisters[246 + i] = connected ? networkAddress[i] : (ushort)0;
        }

        private void StartDetect(int which)
        {
            inputs[17] = false;
            inputs[14 + which] = true;
            detectPolls[which] = 3;
        }

        // Each read of a busy input brings its detect a poll closer to the end; at the end the
        // failed input tells whether anything answered (for slaves, only when there are any).
        private void PollDetect(int start, int count)
        {
            for (int which = 0; which < 2; which++)
            {
                int busy = 14 + which;
                if (!inputs[busy] || busy < start || busy >= start + count) continue;
                if (--detectPolls[which] > 0) continue;
                inputs[busy] = false;
                inputs[17] = !detectAnswers || (which == 1 && slaves == 0);
            }
        }

        private void StepReadings()
        {
            for (int i = 0; i <= slaves; i++)
            {
                measure[i] += step[i];
                peak[i] = Math.Max(peak[i], measure[i]);
                valley[i] = Math.Min(valley[i], measure[i]);
            }
            StoreReadings();
        }

        private void StoreReadings()
        {
            for (int i = 0; i <= slaves; i++)
            {
                SetInt32(7002 + 12 * i, measure[i]);
                SetInt32(7004 + 12 * i, peak[i]);
                SetInt32(7006 + 12 * i, valley[i]);
            }
        }

        private void SetInt32(int register, int value)
        {
            holdingRegisters[register] = (ushort)(value >> 16);
            holdingRegisters[register + 1] = (ushort)value;
        }

        private void WriteText(int register, string text)
        {
            for (int i = 0; i < 16; i++)
            {
                int hi = 2 * i < text.Length ? text[2 * i] : 0;
                int lo = 2 * i + 1 < text.Length ? text[2 * i + 1] : 0;
                holdingRegisters[register + i] = (ushort)(hi << 8 | lo);
            }
        }

        private static IEnumerable<byte> PackBits(bool[] bits, int start, int count)
        {
            byte[] packed = new byte[(count + 7) / 8];
            for (int i = 0; i < count; i++)
            {
                if (bits[start + i]) packed[i / 8] |= (byte)(1 << (i % 8));
            }
            return new[] { (byte)packed.Length }.Concat(packed);
        }

        private static List<byte> Reply(params byte[] bytes)
        {
            List<byte> reply = new List<byte>(bytes);
            CRC.AppendCRC(reply);
            return reply;
        }
    }
}
