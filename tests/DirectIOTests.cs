/*
 * Tests the raw I/O calls against the device folder. Each command written is expected as a "write"
 * line of hex bytes in device.log. Replies come from a file named reply that the test writes
 * first. The tests cover reads limited by the buffer size, replies cut at a NUL, a timeout when
 * there is no reply, and sending and reading through files.
 */
using System.IO;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class DirectIOTests
    {
        [Fact]
        public void DeviceIOWritesAndReadsTheReply()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                dev.Write("reply", "OK-12345");
                byte[] read = new byte[4];
                // The reply "OK-12345" has eight characters but the buffer holds four, so only
                // "OK-1" is expected to land in it.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DeviceIO(new byte[] { 0x1D, 0x49, 0x01 }, ref read, 1000, false, 0));
                Assert.Equal("OK-1", System.Text.Encoding.ASCII.GetString(read));
                Assert.Equal(new[] { "write 1D 49 01" }, dev.Log);
            }
        }

        [Fact]
        public void DirectIOExCutsTheReplyAtItsNul()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                File.WriteAllBytes(dev.File("reply"), new byte[] { 0x41, 0x42, 0x00, 0x43 });
                byte[] read = new byte[10];
                // With the flag true, the reply 41 42 00 43 is cut at its NUL, and the 10-byte
                // buffer is swapped through ref for a 2-byte array holding "AB".
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DirectIOEx(new byte[] { 0x10 }, ref read, 1000, true, 0));
                Assert.Equal(new byte[] { 0x41, 0x42 }, read);
                string response;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DirectIOEx(new byte[] { 0x11 }, out response, 1000, 0));
                Assert.Equal("AB", response);
                // This overload only writes and reads no reply, but it still adds a log line.
                // After three calls, the log therefore has three entries.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DirectIOEx(new byte[] { 0x12, 0x13 }, 1000));
                Assert.Equal(new[] { "write 10", "write 11", "write 12 13" }, dev.Log);
            }
        }

        [Fact]
        public void AReadWithoutReplyTimesOut()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                byte[] read = new byte[4];
                // With no reply file and a 100 timeout, the read is expected to end with
                // ERR_TIMEOUT.
                Assert.Equal(ErrorCode.ERR_TIMEOUT, dev.Device.DirectIOEx(new byte[] { 0x10 }, ref read, 100, false, 0));
            }
        }

        [Fact]
        public void DirectSendReadUsesFiles()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                File.WriteAllBytes(dev.File("cmd.bin"), new byte[] { 0x1B, 0x40 });
                dev.Write("reply", "READY");
                byte[] read = new byte[16];
                // The command bytes come from cmd.bin, and the reply is written both to answer.bin
                // and into read. Because GetString gives exactly "READY", the 16-byte buffer must
                // come back as a 5-byte array.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DirectSendRead(dev.File("cmd.bin"), dev.File("answer.bin"), ref read, 1000, false));
                Assert.Equal("READY", System.Text.Encoding.ASCII.GetString(read));
                Assert.Equal("READY", File.ReadAllText(dev.File("answer.bin")));
                string response;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DirectSendRead(dev.File("cmd.bin"), dev.File("answer2.bin"), out response, 1000));
                Assert.Equal("READY", response);
                // When the command file is missing, the call gives ERR_NOT_FOUND and nothing is
                // written. So the log holds three lines: two from the DirectSendRead calls and one
                // from SendDataFile.
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.DirectSendRead(dev.File("none.bin"), dev.File("a.bin"), out response, 1000));

                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SendDataFile(dev.File("cmd.bin")));
                Assert.Equal(new[] { "write 1B 40", "write 1B 40", "write 1B 40" }, dev.Log);
            }
        }
    }
}
