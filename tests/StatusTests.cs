/*
 * Tests the driver's status reporting against a device backed by a folder. Each test writes text
 * files such as status and ink through DeviceFolder, then checks the device's properties,
 * callbacks and error codes. DeviceFolder is disposed when each using block ends. Callbacks are
 * collected into locked lists and polled with WaitFor, because they may arrive while the test
 * thread reads.
 */
using System.Collections.Generic;
using System.IO;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class StatusTests
    {
        [Fact]
        public void StatusComesFromTheStatusAndInkFiles()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // Before any status file is written, the device reports ASB_OK.
                Assert.Equal(ASB.ASB_OK, dev.Device.Status);

                // Flag names joined with "|" come back as the combined enum value.
                dev.Write("status", "ASB_COVER_OPEN | ASB_RECEIPT_END");
                dev.Write("ink", "INK_ASB_NEAR_END");

                Assert.Equal(ASB.ASB_COVER_OPEN | ASB.ASB_RECEIPT_END, dev.Device.Status);
                ASB asb;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetRealStatus(out asb));
                // GetRealStatus returns the same flags as the Status property.
                Assert.Equal(ASB.ASB_COVER_OPEN | ASB.ASB_RECEIPT_END, asb);
                Assert.Equal(InkASB.INK_ASB_NEAR_END, dev.Device.InkStatus);
            }
        }

        [Fact]
        public void StatusCallbacksFireOnChangeUntilCancelled()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                List<ASB> seen = new List<ASB>();
                List<string> ports = new List<string>();
                List<InkASB> inks = new List<InkASB>();
                // Each handler takes the same lock the test uses when reading, so adding and
                // checking never overlap.
                dev.Device.StatusCallback += asb => { lock (seen) seen.Add(asb); };
                dev.Device.StatusCallbackEx += (asb, port) => { lock (ports) ports.Add(port); };
                dev.Device.InkStatusCallbackEx += (ink, port) => { lock (inks) inks.Add(ink); };
                // The interval is set before monitoring starts with SetStatusBack and
                // SetInkStatusBack.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetMonInterval(20, 20));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetStatusBack());
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetInkStatusBack());

                dev.Write("status", "ASB_OFF_LINE");
                dev.Write("ink", "INK_ASB_END");

                Assert.True(DeviceFolder.WaitFor(() => { lock (seen) return seen.Contains(ASB.ASB_OFF_LINE); }));
                Assert.True(DeviceFolder.WaitFor(() => { lock (inks) return inks.Contains(InkASB.INK_ASB_END); }));
                // StatusCallbackEx reports the folder's full path as its port argument.
                lock (ports) Assert.Equal(Path.GetFullPath(dev.Path), ports[0]);

                Assert.Equal(ErrorCode.SUCCESS, dev.Device.CancelStatusBack());
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.CancelInkStatusBack());
                int before;
                lock (seen) before = seen.Count;
                dev.Write("status", "ASB_COVER_OPEN");
                // The pause gives the monitor time to notice the new file, so an unchanged count
                // shows no callback fired after cancelling.
                System.Threading.Thread.Sleep(200);
                lock (seen) Assert.Equal(before, seen.Count);
            }
        }

        [Fact]
        public void OfflineCodeIsTheStatusBytes()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // Here the flag names are separated by a space instead of "|".
                dev.Write("status", "ASB_OFF_LINE ASB_RECEIPT_END");

                Assert.Equal(new byte[] { 0x08, 0x00, 0x04, 0x00, 0x00 }, dev.Device.OfflineCode);
                byte code;
                // Index 2 reads the third byte of OfflineCode, matching the 0x04 in the array
                // above.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetOfflineCodeByIndex(2, out code));
                Assert.Equal(0x04, code);
                // Index 5 is one past the last of the five bytes, so it is refused.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.GetOfflineCodeByIndex(5, out code));
            }
        }

        [Fact]
        public void ClampStatusShowsADocumentInTheFeeder()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                byte status;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNGetClampStatus(out status));
                Assert.Equal(0, status);
                // A .micr file placed under feeder makes the clamp status nonzero.
                dev.Write("feeder/a.micr", "T011000015T");
                dev.Device.SCNGetClampStatus(out status);
                Assert.Equal(0x40, status);

                Assert.Equal(ErrorCode.SUCCESS, dev.Device.MICRGetStatus(out status));
                // The MICR status stays 0 even with a document in the feeder.
                Assert.Equal(0, status);
            }
        }

        [Fact]
        public void ResetPrinterRestoresDefaultsAndCancelErrorIsLogged()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                dev.Device.PrintStation = PrintingStation.MF_ST_VALIDATION;

                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ResetPrinter());
                // ResetPrinter puts PrintStation back to roll paper after it was set to
                // validation.
                Assert.Equal(PrintingStation.MF_ST_ROLLPAPER, dev.Device.PrintStation);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.CancelError());
                // Log holds the operations in the order they were called.
                Assert.Equal(new[] { "reset", "cancel error" }, dev.Log);
            }
        }

        [Fact]
        public void MonitorIntervalOutOfRangeIsRefused()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SetMonInterval(-1, 100));
                // Both -1 and 0 are refused, so the first argument must be positive.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SetMonInterval(0, 100));
            }
        }
    }
}
