// Stand-in for "Instrument Setup.exe", the separate program that Network Setup starts after it
// has switched the board to instrument setup mode. It only says that it was started.
using System;

namespace InstrumentSetup
{
    public static class Program
    {
        public static void Main()
        {
            Console.WriteLine("Instrument Setup (stand-in) started in " + Environment.CurrentDirectory);
        }
    }
}
