/*
 * Runs whole scan functions on documents placed in the device folder, each being a MICR line with
 * an optional image. Parameter objects are registered through SCNMICRFunction, then Checks.Run
 * performs a function such as MF_EXEC or MF_CONTINUE. The driver fills results into those same
 * objects, and the Get calls can also fetch them later by transaction number. The folder shows
 * where each document went: the tests expect main after a clean read and sub after a MICR or IQA
 * error. Status callbacks, cancelling, retransfer, defaults and parameter errors are covered as
 * well.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class ScanTests
    {
        /// <summary>
        /// With parsing on, this line splits into transit 011000015 between the T symbols, account
        /// 1234567890, serial 1001 after the U, and amount 0000012500 between the A symbols, as
        /// ScansACheckEndToEnd asserts.
        /// </summary>
        private const string PersonalCheck = "T011000015T 1234567890U1001 A0000012500A";

        /// <summary>
        /// Registers base parameters and returns them, so a test can read Ret and PortName after
        /// the run. The usual timeout is 2000 ms, and 50 ms is used where no document should
        /// arrive.
        /// </summary>
        private static MFBase Base(DeviceFolder dev, int timeout = 2000)
        {
            MFBase b = new MFBase();
            b.Timeout = timeout;
            Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRFunction(b, FunctionType.MF_SET_BASE_PARAM));
            return b;
        }

        /// <summary>
        /// Parsing on makes the driver fill the separate fields as well as MicrStr.
        /// </summary>
        private static MFMicr Micr(DeviceFolder dev)
        {
            MFMicr micr = new MFMicr();
            micr.Parsing = true;
            Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRFunction(micr, FunctionType.MF_SET_MICR_PARAM));
            return micr;
        }

        [Fact]
        public void ScansACheckEndToEnd()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "check1", PersonalCheck);
                MFBase b = Base(dev);
                MFMicr micr = Micr(dev);
                MFScan front = new MFScan();
                front.Resolution = MfScanDpi.MF_SCAN_DPI_100;
                dev.Device.SCNMICRFunction(front, FunctionType.MF_SET_SCAN_FRONT_PARAM);

                // Checks.Run returns the call's own code, while the outcome of scanning the
                // document lands in b.Ret.
                Assert.Equal(ErrorCode.SUCCESS, Checks.Run(dev.Device, FunctionType.MF_EXEC));

                Assert.Equal(ErrorCode.SUCCESS, b.Ret);
                Assert.Equal(Path.GetFullPath(dev.Path), b.PortName);
                Assert.Equal(PersonalCheck, micr.MicrStr);
                Assert.Equal("011000015", micr.TransitNumber);
                Assert.Equal("1234567890", micr.AccountNumber);
                Assert.Equal("1001", micr.SerialNumber);
                Assert.Equal("0000012500", micr.Amount);
                Assert.Equal("0001", micr.BankNumber);
                Assert.Equal(Check.CHECK_PERSONAL, micr.CheckType);
                Assert.Equal(Country.COUNTRY_USA, micr.CountryCode);
                // At 100 dpi the default document is 600 by 275, half of the 1200 by 550 it gives
                // at the default 200 dpi at 704.
                using (Image image = front.Image)
                {
                    Assert.Equal(new Size(600, 275), image.Size);
                }
                // A clean read moves the document's MICR file from feeder to main.
                Assert.True(File.Exists(dev.File("main/check1.micr")));
                Assert.False(File.Exists(dev.File("feeder/check1.micr")));
            }
        }

        [Fact]
        public void ParsesABusinessCheckAndClearsSpaces()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // A business line opens with a U-delimited serial. The D between 12345 and 001
                // comes out as the dash in transit "12345-001", the lone 5 becomes the EPC, and
                // the country is Canada.
                Checks.Add(dev, "b", "U004567U 5T12345D001T 987654U");
                Base(dev);
                MFMicr micr = Micr(dev);
                // Spaces are dropped from MicrStr, as the expected string at 643 shows.
                dev.Device.MICRClearSpaces(RemoveSpace.CLEAR_SPACE_ENABLE);

                Assert.Equal(ErrorCode.SUCCESS, Checks.Run(dev.Device, FunctionType.MF_EXEC));

                Assert.Equal("U004567U5T12345D001T987654U", micr.MicrStr);
                Assert.Equal(Check.CHECK_BUSINESS, micr.CheckType);
                Assert.Equal("004567", micr.SerialNumber);
                Assert.Equal("5", micr.EPC);
                Assert.Equal("12345-001", micr.TransitNumber);
                Assert.Equal("987654", micr.AccountNumber);
                Assert.Equal(Country.COUNTRY_CANADA, micr.CountryCode);
                Assert.Equal("001", micr.BankNumber);
            }
        }

        [Fact]
        public void UnreadableCharactersAreAnErrorWhenDetected()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", "T0110?0015T 12345U");
                Checks.Add(dev, "b", "T0110?0015T 12345U");
                MFBase b = Base(dev);
                MFMicr micr = Micr(dev);
                // With interrupt and detect, the first document ends in ERR_MICR_BADDATA with
                // Detail 1 and unparsed fields, and it goes to sub.
                dev.Device.MICRSelectDataHandling(CharSelect.MF_INTERRUPT_ANALYSIS, DetailSelect.MF_DETAILINFO_ADDED, MfErrorSelect.MF_ERROR_SELECT_DETECT);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Assert.Equal(ErrorCode.ERR_MICR_BADDATA, b.Ret);
                Assert.Equal(1, micr.Detail);
                Assert.Equal("", micr.TransitNumber);
                Assert.True(File.Exists(dev.File("sub/a.micr")));

                // With continue and no detect, the second document succeeds and the unread
                // character is dropped: 0110?0015 gives transit 01100015.
                dev.Device.MICRSelectDataHandling(CharSelect.MF_CONTINUE_ANALYSIS, DetailSelect.MF_DETAILINFO_NOTADDED, MfErrorSelect.MF_ERROR_SELECT_NODETECT);
                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Assert.Equal(ErrorCode.SUCCESS, b.Ret);
                Assert.Equal("01100015", micr.TransitNumber);
            }
        }

        [Fact]
        public void ResultsAreKeptByTransactionNumber()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // Starting at 10 with increment 5, the two documents are filed as 10 and 15, and
                // the next number stands at 20.
                dev.Device.SetTransactionNumberWithIncrement(10, 5);
                Checks.Add(dev, "a", "T011000015T 111U");
                Checks.Add(dev, "b", "T011000015T 222U");
                Base(dev);
                Micr(dev);
                dev.Device.SCNMICRFunction(new MFScan(), FunctionType.MF_SET_SCAN_FRONT_PARAM);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Checks.Run(dev.Device, FunctionType.MF_CONTINUE);

                Assert.Equal(20, dev.Device.TransactionNumber);
                MFMicr micr = new MFMicr();
                micr.Parsing = true;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetMicrText(10, micr));
                Assert.Equal("111", micr.AccountNumber);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetMicrText(15, micr));
                Assert.Equal("222", micr.AccountNumber);
                MFScan scan = new MFScan();
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetScanImage(15, scan));
                using (Image image = scan.Image)
                {
                    Assert.Equal(new Size(1200, 550), image.Size);
                }
                // Transaction 11 was never used, and after the back face is selected, GetScanImage
                // finds no back image for 15.
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.GetMicrText(11, micr));
                dev.Device.SCNSelectScanFace(ScanSide.MF_SCAN_FACE_BACK);
                Assert.Equal(ErrorCode.ERR_NO_IMAGE, dev.Device.GetScanImage(15, scan));

                int count;
                // Both counters reach 2, one per document.
                dev.Device.GetCounter(CounterIndex.CHECK_READ, false, out count);
                Assert.Equal(2, count);
                dev.Device.GetCounter(CounterIndex.CHECK_SCAN, true, out count);
                Assert.Equal(2, count);
            }
        }

        [Fact]
        public void RetransferSendsTheLastDocumentAgain()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", PersonalCheck);
                Base(dev);
                MFMicr micr = Micr(dev);
                MFScan front = new MFScan();
                dev.Device.SCNMICRFunction(front, FunctionType.MF_SET_SCAN_FRONT_PARAM);
                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                // The retransfer functions send the last document's MICR text and front image
                // again into newly registered objects, and the image bytes match the first run's.
                MFMicr again = new MFMicr();
                dev.Device.SCNMICRFunction(again, FunctionType.MF_SET_MICR_PARAM);
                MFScan frontAgain = new MFScan();
                dev.Device.SCNMICRFunction(frontAgain, FunctionType.MF_SET_SCAN_FRONT_PARAM);
                Checks.Run(dev.Device, FunctionType.MF_MICR_RETRANS);
                Checks.Run(dev.Device, FunctionType.MF_SCAN_FRONT_RETRANS);

                Assert.Equal(PersonalCheck, again.MicrStr);
                Assert.Equal(front.Data, frontAgain.Data);
            }
        }

        [Fact]
        public void ImageComesInTheFormatAndDepthAsked()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", PersonalCheck);
                Base(dev);
                MFScan front = new MFScan();
                dev.Device.SCNMICRFunction(front, FunctionType.MF_SET_SCAN_FRONT_PARAM);
                dev.Device.SCNSetImageFormat(Format.EPS_BI_SCN_BITMAP);
                dev.Device.SCNSetImageQuality(ColorDepth.EPS_BI_SCN_1BIT, 0, com.mivolix.bank.driver.Color.EPS_BI_SCN_MONOCHROME, ExOption.EPS_BI_SCN_SHARP);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                // The bitmap format makes the data start with "BM", and 1-bit monochrome decodes
                // as a 1bpp indexed image.
                Assert.Equal((byte)'B', front.Data[0]);
                Assert.Equal((byte)'M', front.Data[1]);
                using (Image image = front.Image)
                {
                    Assert.Equal(System.Drawing.Imaging.PixelFormat.Format1bppIndexed, image.PixelFormat);
                }
            }
        }

        [Fact]
        public void PaperTypeOtherSkipsTheMicr()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", null);
                MFBase b = Base(dev);
                MFMicr micr = Micr(dev);
                MFProcess process = new MFProcess();
                // Paper type OTHER lets a document without a MICR line succeed.
                process.PaperType = MfPaperType.MF_PAPER_TYPE_OTHER;
                dev.Device.SCNMICRFunction(process, FunctionType.MF_SET_PROCESS_PARAM);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Assert.Equal(ErrorCode.SUCCESS, b.Ret);

                Checks.Add(dev, "b", null);
                // Clearing the process parameters returns to check paper, so the same kind of
                // document answers ERR_MICR_NODATA in both b.Ret and micr.Ret and goes to sub.
                dev.Device.SCNMICRFunction(FunctionType.MF_CLEAR_PROCESS_PARAM);
                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Assert.Equal(ErrorCode.ERR_MICR_NODATA, b.Ret);
                Assert.Equal(ErrorCode.ERR_MICR_NODATA, micr.Ret);
                Assert.True(File.Exists(dev.File("sub/b.front.png")));
            }
        }

        [Fact]
        public void IqaMeasuresTheImage()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // A 4 by 2 image is smaller than the 6 by 2.75 default, so the enabled undersize
                // test fails and the run answers ERR_SCN_IQA. The expected results mark Streaks
                // and Noise as not tested.
                Checks.Add(dev, "small", PersonalCheck, Checks.Image(4, 2));
                MFBase b = Base(dev);
                MFIqa iqa = new MFIqa();
                iqa.Undersize = MfIqaTest.MF_IQA_TEST_ENABLE;
                iqa.Oversize = MfIqaTest.MF_IQA_TEST_ENABLE;
                iqa.Toolight = MfIqaTest.MF_IQA_TEST_ENABLE;
                iqa.Toodark = MfIqaTest.MF_IQA_TEST_ENABLE;
                iqa.Streaks = MfIqaTest.MF_IQA_TEST_ENABLE;
                dev.Device.SCNMICRFunction(iqa, FunctionType.MF_SET_IQA_PARAM);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                Assert.Equal(ErrorCode.ERR_SCN_IQA, b.Ret);
                MFIqaResult result = new MFIqaResult();
                // The IQA results are fetched by transaction number, 0 here because none was set.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetIqaResult(0, result));
                Assert.Equal(MfIqaResultValue.IQARESULT_NOT_PASS, result.Undersize);
                Assert.Equal(MfIqaResultValue.IQARESULT_PASS, result.Oversize);
                Assert.Equal(MfIqaResultValue.IQARESULT_PASS, result.Toolight);
                Assert.Equal(MfIqaResultValue.IQARESULT_PASS, result.Toodark);
                Assert.Equal(MfIqaResultValue.IQARESULT_NOT_TESTED, result.Streaks);
                Assert.Equal(MfIqaResultValue.IQARESULT_NOT_TESTED, result.Noise);
                Assert.True(File.Exists(dev.File("sub/small.front.png")));
            }
        }

        [Fact]
        public void BarcodesAreDecodedOnTheScannedSide()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", PersonalCheck, Checks.Image(6, 2.75, code39: "4711"));
                Base(dev);
                MFBarcode barcode = new MFBarcode();
                barcode.Info[0].SymbolMask = MfBarcodeSymbol.MF_BARCODE_SYMBOL_CODE39;
                dev.Device.SCNMICRFunction(barcode, FunctionType.MF_SET_BARCODE_FRONT_PARAM);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                Assert.Equal(ErrorCode.SUCCESS, barcode.Ret);
                Assert.Single(barcode.Data);
                Assert.Equal(MfBarcodeSymbol.MF_BARCODE_SYMBOL_CODE39, barcode.Data[0].Symbol);
                Assert.Equal("4711", System.Text.Encoding.ASCII.GetString(barcode.Data[0].Data));
                // The symbol's start is checked against a range rather than an exact value.
                Assert.InRange(barcode.Data[0].StartX, 30, 50);

                MFBarcode again = new MFBarcode();
                // GetBarcodeData returns the same decode later by transaction number.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetBarcodeData(0, again));
                Assert.Equal("4711", System.Text.Encoding.ASCII.GetString(again.Data[0].Data));
            }
        }

        [Fact]
        public void ARunWithNoDocumentAfterABarcodeRunLeavesNoBarcodeDataNorImage()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", PersonalCheck, Checks.Image(6, 2.75, code39: "4711"));
                MFBase b = Base(dev, 50);
                MFBarcode barcode = new MFBarcode();
                dev.Device.SCNMICRFunction(barcode, FunctionType.MF_SET_BARCODE_FRONT_PARAM);
                MFScan front = new MFScan();
                dev.Device.SCNMICRFunction(front, FunctionType.MF_SET_SCAN_FRONT_PARAM);
                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Assert.Single(barcode.Data);
                Assert.NotNull(front.Data);

                // The second run finds an empty feeder and times out, yet Run still answers
                // SUCCESS. The barcode and image results from the first run are cleared to null
                // and 0 instead of staying in the objects.
                Assert.Equal(ErrorCode.SUCCESS, Checks.Run(dev.Device, FunctionType.MF_EXEC));

                Assert.Equal(ErrorCode.ERR_PAPERINSERT_TIMEOUT, b.Ret);
                Assert.Null(barcode.Data);
                Assert.Null(front.Data);
                Assert.Equal(0, front.ImageSize);
            }
        }

        [Fact]
        public void NoBarcodeInItsSymbolsIsAnError()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", PersonalCheck, Checks.Image(6, 2.75, code39: "4711"));
                MFBase b = Base(dev);
                MFBarcode barcode = new MFBarcode();
                // With detection on and a Code 128 mask, the Code 39 symbol counts as absent, and
                // that sets the run's result, the area's result and null data.
                barcode.ErrorSelect = MfErrorSelect.MF_ERROR_SELECT_DETECT;
                barcode.Info[0].SymbolMask = MfBarcodeSymbol.MF_BARCODE_SYMBOL_CODE128;
                dev.Device.SCNMICRFunction(barcode, FunctionType.MF_SET_BARCODE_FRONT_PARAM);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                Assert.Equal(ErrorCode.ERR_BARCODE_NODATA, b.Ret);
                Assert.Equal(ErrorCode.ERR_BARCODE_NODATA, barcode.Info[0].Ret);
                Assert.Null(barcode.Data);
            }
        }

        [Fact]
        public void StatusCallbackReportsEachStepUntilCancelled()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "a", PersonalCheck);
                dev.Device.SetTransactionNumber(3);
                Base(dev);
                Micr(dev);
                List<string> steps = new List<string>();
                // The list is locked on both sides because the callback adds to it and the test
                // reads it, which may happen on different threads.
                dev.Device.SCNMICRStatusCallback += (tn, main, sub, port) => { lock (steps) steps.Add(tn + " " + main + " " + sub); };
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRSetStatusBack());

                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                lock (steps)
                {
                    // One document under transaction 3 reports six steps in this order, each with
                    // SUCCESS as the sub status.
                    Assert.Equal(new[]
                    {
                        "3 MF_FUNCTION_START SUCCESS", "3 MF_CHECKPAPER_PROCESS_START SUCCESS",
                        "3 MF_DATARECEIVE_START SUCCESS", "3 MF_DATARECEIVE_DONE SUCCESS",
                        "3 MF_CHECKPAPER_PROCESS_DONE SUCCESS", "3 MF_FUNCTION_DONE SUCCESS"
                    }, steps);
                    steps.Clear();
                }
                // After cancelling, a further document runs without any callback.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRCancelStatusBack());
                Checks.Add(dev, "b", PersonalCheck);
                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                lock (steps) Assert.Empty(steps);
            }
        }

        [Fact]
        public void AnErrorIsReportedToTheStatusCallback()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFBase b = Base(dev, 50);
                List<string> steps = new List<string>();
                dev.Device.SCNMICRStatusCallback += (tn, main, sub, port) => { lock (steps) steps.Add(main + " " + sub); };
                dev.Device.SCNMICRSetStatusBack();

                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                Assert.Equal(ErrorCode.ERR_PAPERINSERT_TIMEOUT, b.Ret);
                // A timeout is reported between start and done, with the error code as the sub
                // status of both.
                lock (steps) Assert.Equal(new[] { "MF_FUNCTION_START SUCCESS", "MF_ERROR_OCCURED ERR_PAPERINSERT_TIMEOUT", "MF_FUNCTION_DONE ERR_PAPERINSERT_TIMEOUT" }, steps);
            }
        }

        [Fact]
        public void CancelEndsAWaitingFunction()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // The 20000 ms timeout keeps MF_EXEC waiting, and SCNMICRFunction returns at once,
                // so the cancel arrives while it runs.
                MFBase b = Base(dev, 20000);
                using (System.Threading.ManualResetEventSlim done = new System.Threading.ManualResetEventSlim())
                {
                    dev.Device.MfDone += () => done.Set();
                    Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRFunction(FunctionType.MF_EXEC));
                    Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRCancelFunction(MfEjectType.MF_EJECT_DISCHARGE));
                    // MfDone signals the end. The function then reports ERR_ABORT, and a second
                    // cancel with nothing running answers ERR_NOT_EXEC.
                    Assert.True(done.Wait(5000));
                }
                Assert.Equal(ErrorCode.ERR_ABORT, b.Ret);
                Assert.Equal(ErrorCode.ERR_NOT_EXEC, dev.Device.SCNMICRCancelFunction(MfEjectType.MF_EJECT_DISCHARGE));
            }
        }

        [Fact]
        public void AnImageThatCannotBeReadIsAnError()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // The files are written directly so the front image can be unreadable, which sets
                // ERR_IMAGE_FILEREAD on both objects and leaves Image null.
                dev.Write("feeder/a.micr", PersonalCheck);
                dev.Write("feeder/a.front.png", "not an image");
                MFBase b = Base(dev);
                MFScan front = new MFScan();
                dev.Device.SCNMICRFunction(front, FunctionType.MF_SET_SCAN_FRONT_PARAM);

                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                Assert.Equal(ErrorCode.ERR_IMAGE_FILEREAD, b.Ret);
                Assert.Equal(ErrorCode.ERR_IMAGE_FILEREAD, front.Ret);
                Assert.Null(front.Image);
            }
        }

        [Fact]
        public void ParametersAreRefusedWithoutObjectAndDefaultsComeBack()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // Without a parameter object the set and get functions answer ERR_PARAM, and
                // MF_EXEC is refused while no base parameters are registered.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SCNMICRFunction(FunctionType.MF_SET_MICR_PARAM));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SCNMICRFunction(FunctionType.MF_GET_SCAN_DEFAULT));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SCNMICRFunction(FunctionType.MF_EXEC));

                MFBase b = new MFBase();
                // The default getters overwrite the given object: a 5000 ms timeout, parsing on
                // and 200 dpi. At 1000 an OTHER paper type is reset to CHECK.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRFunction(b, FunctionType.MF_GET_BASE_DEFAULT));
                Assert.Equal(5000, b.Timeout);
                MFMicr micr = new MFMicr();
                dev.Device.SCNMICRFunction(micr, FunctionType.MF_GET_MICR_DEFAULT);
                Assert.True(micr.Parsing);
                MFScan scan = new MFScan();
                dev.Device.SCNMICRFunction(scan, FunctionType.MF_GET_SCAN_BACK_DEFAULT);
                Assert.Equal(MfScanDpi.MF_SCAN_DPI_200, scan.Resolution);
                MFIqa iqa = new MFIqa();
                dev.Device.SCNMICRFunction(iqa, FunctionType.MF_GET_IQA_DEFAULT);
                Assert.Equal(MfIqaTest.MF_IQA_TEST_ENABLE, iqa.Undersize);
                Assert.Equal(MfIqaTest.MF_IQA_TEST_DISABLE, iqa.Streaks);
                MFBarcode barcode = new MFBarcode();
                dev.Device.SCNMICRFunction(barcode, FunctionType.MF_GET_BARCODE_BACK_DEFAULT);
                Assert.Equal(MfScanDpi.MF_SCAN_DPI_200, barcode.Resolution);
                MFProcess process = new MFProcess();
                process.PaperType = MfPaperType.MF_PAPER_TYPE_OTHER;
                dev.Device.SCNMICRFunction(process, FunctionType.MF_GET_PROCESS_DEFAULT);
                Assert.Equal(MfPaperType.MF_PAPER_TYPE_CHECK, process.PaperType);
            }
        }
    }
}
