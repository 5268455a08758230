/*
 * Starts the Windows Forms main form after noting whether another instance already holds the named
 * mutex.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Forms;

namespace Network_Setup
{
    internal static class Program
    {
        private static Mutex mutex = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            // The static field keeps the mutex referenced. A second instance still opens its form
            // and only sets the flag.
            mutex = new Mutex(true, "Raldevan Network Setup", out createdNew);

            if (!createdNew)
            {
                Globals.instanceRunning = true;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
