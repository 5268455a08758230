using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Every test that uses /dev/ttyUSB0 must run alone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Network_Setup.Tests
{
    /// <summary>
    /// Starts the simulated board of stubs/ on /dev/ttyUSB0 for one test, with the given settings
    /// (type, slave count, detect outcome, then name=value settings), and stops it afterwards.
    /// </summary>
    public sealed class SimulatedBoard : IDisposable
    {
        private static readonly string script = FindScript();

        public SimulatedBoard(params string[] settings)
        {
            Run("start " + string.Join(" ", settings));
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Stops any board still running and removes a link to /dev/ttyUSB0 left behind.
        /// </summary>
        public static void Stop()
        {
            Run("stop");
        }

        /// <summary>
        /// Connects as MainForm's Connect button does and reads all properties.
        /// </summary>
        public static LnetModbusInterface Connect()
        {
            LnetModbusInterface board = new LnetModbusInterface();
            Assert.True(board.SerialConnect());
            board.AcquireAllProperties();
            return board;
        }

        private static void Run(string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\" " + arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        private static string FindScript()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "board")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "stubs", "board");
        }
    }
}
