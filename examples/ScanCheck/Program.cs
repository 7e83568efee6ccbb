/*
 * Scans one check from the device folder given as the only argument and prints what was read.
 * Parameter objects for base settings, MICR reading and the front scan are registered on the
 * opened device. MF_EXEC then runs the scan, and the program waits for the MfDone event. Results
 * are read back from those same objects. The program exits with 2 for bad usage, 1 for any failure
 * and 0 for success.
 */
using System;
using System.Drawing;
using System.Threading;
using com.mivolix.bank.driver;

namespace ScanCheck
{
    /// <summary>
    /// Opens the device named on the command line, prints its status, scans one check and prints
    /// what was read: the result, the MICR line and its fields, and the size of the front image.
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

            MFBase mfBase = new MFBase();
            mfBase.Timeout = 5000;
            MFMicr micr = new MFMicr();
            micr.Parsing = true;
            MFScan front = new MFScan();
            front.Resolution = MfScanDpi.MF_SCAN_DPI_200;
            // These settings are registered before MF_EXEC, so the scan runs with MICR parsing on
            // and a 200 dpi front image.
            device.SCNMICRFunction(mfBase, FunctionType.MF_SET_BASE_PARAM);
            device.SCNMICRFunction(micr, FunctionType.MF_SET_MICR_PARAM);
            device.SCNMICRFunction(front, FunctionType.MF_SET_SCAN_FRONT_PARAM);

            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The handler is subscribed before MF_EXEC, so a completion raised during that
                // call still sets the event.
                device.MfDone += () => done.Set();
                ErrorCode err = device.SCNMICRFunction(FunctionType.MF_EXEC);
                // WaitOne runs only when MF_EXEC succeeded, and it returns false if MfDone does
                // not fire within 30000 ms.
                if (err != ErrorCode.SUCCESS || !done.WaitOne(30000))
                {
                    Console.WriteLine("scan failed: " + device.LastError);
                    device.CloseMonPrinter();
                    return 1;
                }
            }

            Console.WriteLine("result: " + mfBase.Ret);
            Console.WriteLine("MICR line: " + micr.MicrStr);
            Console.WriteLine("transit: " + micr.TransitNumber + "  account: " + micr.AccountNumber
                + "  serial: " + micr.SerialNumber + "  amount: " + micr.Amount);
            Console.WriteLine("bank: " + micr.BankNumber + "  EPC: " + micr.EPC
                + "  check: " + micr.CheckType + "  country: " + micr.CountryCode);
            // When the image is null, only the byte count is printed; the using block disposes it
            // either way.
            using (Image image = front.Image)
            {
                Console.WriteLine("front image: " + front.ImageSize + " bytes"
                    + (image == null ? "" : ", " + image.Width + "x" + image.Height + " pixels"));
            }

            device.CloseMonPrinter();
            // A scan can complete and still report a non-success result, which also exits with 1.
            return mfBase.Ret == ErrorCode.SUCCESS ? 0 : 1;
        }
    }
}
