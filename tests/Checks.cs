using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using com.mivolix.bank.driver;

namespace Mivolix.Bank.Driver.Tests
{
    /// <summary>
    /// Checks for the stand-in's feeder, drawn with System.Drawing, and a run waited for through MfDone.
    /// </summary>
    public static class Checks
    {
        /// <summary>A check image of the given size in inches at 200 dpi, with dark text on white.</summary>
        public static Bitmap Image(double width, double height, string text = "PAY TO THE ORDER OF", string code39 = null)
        {
            // Inches times 200 dpi, truncated: 6 x 2.75 in gives 1200 x 550 px.
            Bitmap bmp = new Bitmap((int)(width * 200), (int)(height * 200));
            bmp.SetResolution(200, 200);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(System.Drawing.Color.White);
                using (Font font = new Font(FontFamily.GenericMonospace, 28, FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    g.DrawString(text, font, Brushes.Black, 20, 20);
                }
                if (code39 != null)
                {
                    DrawCode39(g, code39, 40, 120, 80);
                }
            }
            return bmp;
        }

        /// <summary>
        /// Index i of Code39Chars selects pattern i, so both must stay in step; a character not
        /// listed gives IndexOf -1 and an IndexOutOfRangeException.
        /// </summary>
        private static readonly string Code39Chars = "0123456789*";
        private static readonly string[] Code39Patterns =
        {
            "nnnwwnwnn", "wnnwnnnnw", "nnwwnnnnw", "wnwwnnnnn", "nnnwwnnnw",
            "wnnwwnnnn", "nnwwwnnnn", "nnnwnnwnw", "wnnwnnwnn", "nnwwnnwnn", "nwnnwnwnn"
        };

        /// <summary>Draws a Code 39 symbol of digits from its bar pattern (narrow 3 px, wide 8 px).</summary>
        private static void DrawCode39(Graphics g, string digits, int x, int y, int height)
        {
            // '*' is the start and stop character around the digits.
            foreach (char c in "*" + digits + "*")
            {
                string pattern = Code39Patterns[Code39Chars.IndexOf(c)];
                for (int i = 0; i < pattern.Length; i++)
                {
                    // Each pattern has 3 wide and 6 narrow elements: 3*8 + 6*3 = 42 px per
                    // character, 45 px with the gap.
                    int w = pattern[i] == 'w' ? 8 : 3;
                    // Even positions are bars; odd positions are spaces and only advance x.
                    if (i % 2 == 0) g.FillRectangle(Brushes.Black, x, y, w, height);
                    x += w;
                }
                x += 3;
            }
        }

        /// <summary>Puts a document in the feeder: its MICR line (null: none) and its front image.</summary>
        public static void Add(DeviceFolder dev, string name, string micr, Bitmap front = null)
        {
            // With micr null no .micr file is written, which is how a document without MICR data
            // is set up.
            if (micr != null) dev.Write("feeder/" + name + ".micr", micr + "\n");
            // The image is disposed here even when passed in, so callers must not use it
            // afterwards.
            using (Bitmap image = front ?? Image(6, 2.75))
            {
                image.Save(dev.File("feeder/" + name + ".front.png"), ImageFormat.Png);
            }
        }

        /// <summary>Runs a function of SCNMICRFunction and waits (bounded) for MfDone.</summary>
        public static ErrorCode Run(MFDevice device, FunctionType function)
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // Subscribed before the call so an MfDone raised during it is not missed.
                MFDevice.MfDoneHandler handler = () => done.Set();
                device.MfDone += handler;
                ErrorCode err = device.SCNMICRFunction(function);
                // Waits only if the start succeeded; a failure returns its code at once.
                bool finished = err == ErrorCode.SUCCESS && done.Wait(TimeSpan.FromSeconds(20));
                // Unsubscribed before returning so a late MfDone cannot reach the disposed event.
                device.MfDone -= handler;
                if (err != ErrorCode.SUCCESS) return err;
                if (!finished) throw new TimeoutException("MfDone did not come");
                return ErrorCode.SUCCESS;
            }
        }

        /// <summary>
        /// Starts a run that raises no MfDone (continuous, post-print, cut sheet) and waits (bounded)
        /// for MF_FUNCTION_DONE from the status callback; gives its sub status.
        /// </summary>
        public static ErrorCode RunToFunctionDone(MFDevice device, Func<ErrorCode> start, Action<int, MainStatus> onStatus = null)
        {
            // Returned only after done is set, by which point the handler has replaced it.
            ErrorCode result = ErrorCode.ERR_UNKNOWN;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                MFDevice.SCNMICRStatusCallbackHandler handler = (tn, main, sub, port) =>
                {
                    if (onStatus != null) onStatus(tn, main);
                    // Earlier statuses only go to onStatus; the sub status of MF_FUNCTION_DONE is
                    // the run's result.
                    if (main != MainStatus.MF_FUNCTION_DONE) return;
                    result = sub;
                    done.Set();
                };
                device.SCNMICRStatusCallback += handler;
                // Handler and status back are in place before start(), so no status of the run
                // comes before them.
                device.SCNMICRSetStatusBack();
                ErrorCode err = start();
                bool finished = err == ErrorCode.SUCCESS && done.Wait(TimeSpan.FromSeconds(20));
                device.SCNMICRStatusCallback -= handler;
                if (err != ErrorCode.SUCCESS) return err;
                if (!finished) throw new TimeoutException("MF_FUNCTION_DONE did not come");
                return result;
            }
        }
    }
}
