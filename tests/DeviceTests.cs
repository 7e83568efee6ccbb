/*
 * Covers the device's open and close rules. A good open sets IsValid with LastError SUCCESS. A
 * second open on the same folder, by method or through the constructor, gives ERR_OPENED. A
 * missing folder gives ERR_NO_PRINTER. Any call after close, including a second close, gives
 * ERR_HANDLE.
 */
using System.IO;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void OpensAndClosesADeviceFolder()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Assert.True(dev.Device.IsValid);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.LastError);

                Assert.Equal(ErrorCode.SUCCESS, dev.Device.CloseMonPrinter());
                Assert.False(dev.Device.IsValid);
            }
        }

        [Fact]
        public void OpeningTwiceIsRefused()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Assert.Equal(ErrorCode.ERR_OPENED, dev.Device.OpenMonPrinter(OpenType.TYPE_PRINTER, dev.Path));
                // The constructor overload opens straight away and reports through LastError. It
                // is refused while the first device holds the folder, and the first device stays
                // valid.
                Assert.Equal(ErrorCode.ERR_OPENED, new MFDevice(OpenType.TYPE_PORT, dev.Path).LastError);
                Assert.True(dev.Device.IsValid);
            }
        }

        [Fact]
        public void ANameThatIsNoFolderDoesNotOpen()
        {
            MFDevice device = new MFDevice();
            // The folder is never created, so the open is expected to fail without a DeviceFolder.
            string path = Path.Combine(Path.GetTempPath(), "no-such-device-folder");

            Assert.Equal(ErrorCode.ERR_NO_PRINTER, device.OpenMonPrinter(OpenType.TYPE_PRINTER, path));
            Assert.Equal(ErrorCode.ERR_NO_PRINTER, device.LastError);
            Assert.False(device.IsValid);
        }

        [Fact]
        public void AClosedDeviceAnswersWithAHandleError()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                dev.Device.CloseMonPrinter();

                Assert.Equal(ErrorCode.ERR_HANDLE, dev.Device.SetTransactionNumber(1));
                // Because the device is no longer valid, DeviceFolder.Dispose skips its own close.
                Assert.Equal(ErrorCode.ERR_HANDLE, dev.Device.CloseMonPrinter());
            }
        }
    }
}
