/*
 * Makes a uniquely named temporary directory with feeder and validation subfolders and, unless
 * told not to, opens the device on it. Tests use File, Write and Log to reach files inside it.
 * Dispose closes the device if it is still open and deletes the directory.
 */
using System;
using System.IO;
using System.Threading;
using com.mivolix.bank.driver;

namespace Mivolix.Bank.Driver.Tests
{
    /// <summary>
    /// A temporary device folder for the stand-in (see stubs/README.md), and a device opened on it.
    /// </summary>
    public sealed class DeviceFolder : IDisposable
    {
        public string Path { get; }
        /// <summary>
        /// Created as the object is built, so Device exists but stays unopened when open is false.
        /// </summary>
        public MFDevice Device { get; } = new MFDevice();

        public DeviceFolder(bool open = true)
        {
            // The "N" format gives 32 hex digits with no dashes, so tests that run at the same
            // time each get their own folder.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mfdev-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(System.IO.Path.Combine(Path, "feeder"));
            Directory.CreateDirectory(System.IO.Path.Combine(Path, "validation"));
            if (open)
            {
                Assert(Device.OpenMonPrinter(OpenType.TYPE_PRINTER, Path) == ErrorCode.SUCCESS, "open");
            }
        }

        public string File(string name) => System.IO.Path.Combine(Path, name);

        public void Write(string name, string text) => System.IO.File.WriteAllText(File(name), text);

        /// <summary>The lines of device.log, none when there is none.</summary>
        public string[] Log => System.IO.File.Exists(File("device.log")) ? System.IO.File.ReadAllLines(File("device.log")) : new string[0];

        /// <summary>Waits up to ten seconds for a condition.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            // 1000 tries with 10 ms sleeps make about ten seconds, followed by one last check
            // after the final sleep.
            for (int i = 0; i < 1000; i++)
            {
                if (condition()) return true;
                Thread.Sleep(10);
            }
            return condition();
        }

        private static void Assert(bool ok, string what)
        {
            if (!ok) throw new InvalidOperationException(what + " failed");
        }

        public void Dispose()
        {
            // The IsValid check avoids an ERR_HANDLE close for tests that have already closed the
            // device. A failed delete is ignored so that cleanup cannot fail a test.
            if (Device.IsValid) Device.CloseMonPrinter();
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
