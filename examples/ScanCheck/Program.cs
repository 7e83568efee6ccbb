using System;
using com.mivolix.bank.driver;

namespace ScanCheck
{
    /// <summary>
    /// Opens the device named on the command line, prints its status and closes it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: ScanCheck <device folder>");
                return 2;
            }

            MFDevice device = new MFDevice();
            if (device.OpenMonPrinter(OpenType.TYPE_PRINTER, args[0]) != ErrorCode.SUCCESS)
            {
                Console.WriteLine("open failed: " + device.LastError);
                return 1;
            }

            Console.WriteLine("status: " + device.Status);
            device.CloseMonPrinter();
            return 0;
        }
    }
}
