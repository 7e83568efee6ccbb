/*
 * Runs continuous and post-print document runs against a temporary device folder and checks the
 * outcome on disk. Each test puts check files in the feeder, sets the run up, then executes it
 * through Run, which sends base and MICR parameters and blocks until the status callback reports
 * MF_FUNCTION_DONE. The sub status of that final report is what Run returns, so a test sees how
 * the run ended and not only whether it started. Afterwards the tests look for each document's
 * files in main, sub or feeder, and read device.log. Status callbacks either record transaction
 * numbers or choose a pocket for each document while the run is going.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class ContinuousTests
    {
        /// <summary>Sets base and MICR parameters, runs the function, waits (bounded) for MF_FUNCTION_DONE and gives its sub status.</summary>
        private static ErrorCode Run(DeviceFolder dev, Func<MF, FunctionType, ErrorCode> function, Action<int, MainStatus> onStatus = null)
        {
            // Both parameter objects go through the same delegate the test passes in, so the
            // parameter calls and MF_EXEC reach one entry point, either continuous or post-print.
            // A failing parameter call fails the test here instead of being returned.
            MFBase b = new MFBase();
            b.Timeout = 1000;
            MFMicr micr = new MFMicr();
            micr.Parsing = true;
            Assert.Equal(ErrorCode.SUCCESS, function(b, FunctionType.MF_SET_BASE_PARAM));
            Assert.Equal(ErrorCode.SUCCESS, function(micr, FunctionType.MF_SET_MICR_PARAM));
            // MF_EXEC is sent with a null parameter object. If the start call itself fails, its
            // code comes back as is. Otherwise RunToFunctionDone waits at most 20 seconds and
            // throws TimeoutException if MF_FUNCTION_DONE never arrives.
            ErrorCode result = Checks.RunToFunctionDone(dev.Device, () => function(null, FunctionType.MF_EXEC), onStatus);
            // Keeps both parameter objects reachable until the run has ended, so the garbage
            // collector cannot reclaim them before then.
            GC.KeepAlive(b);
            GC.KeepAlive(micr);
            return result;
        }

        private static void AddChecks(DeviceFolder dev, int count)
        {
            // Check ci gets the MICR line "T011000015T 10iU". With count 3 these are c1, c2 and
            // c3, which the tests later read back as account numbers 101, 102 and 103.
            for (int i = 1; i <= count; i++) Checks.Add(dev, "c" + i, "T011000015T 10" + i + "U");
        }

        [Fact]
        public void AContinuousRunTakesEachDocumentUnderItsOwnNumber()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                AddChecks(dev, 3);
                // Numbering starts at 1, so the three documents are expected to report 1, 2 and 3
                // in feed order.
                dev.Device.SetTransactionNumber(1);
                MFScan front = new MFScan();
                // Front scan parameters are sent through the continuous entry point before the
                // run. This lets GetScanImage fetch an image for each transaction number
                // afterwards.
                dev.Device.SCNMICRFunctionContinuously(front, FunctionType.MF_SET_SCAN_FRONT_PARAM);
                List<int> processed = new List<int>();

                Assert.Equal(ErrorCode.SUCCESS, Run(dev, dev.Device.SCNMICRFunctionContinuously, (tn, main) =>
                {
                    // Only MF_CHECKPAPER_PROCESS_DONE is recorded, so each document adds its
                    // number exactly once, and the list order shows the feed order.
                    if (main == MainStatus.MF_CHECKPAPER_PROCESS_DONE) processed.Add(tn);
                }));

                Assert.Equal(new[] { 1, 2, 3 }, processed);
                for (int tn = 1; tn <= 3; tn++)
                {
                    MFMicr micr = new MFMicr();
                    micr.Parsing = true;
                    // Results are fetched by transaction number after the run. For tn 2 the
                    // account is "102", from check c2's MICR line. The file in main shows that the
                    // default pocket is main.
                    Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetMicrText(tn, micr));
                    Assert.Equal("10" + tn, micr.AccountNumber);
                    MFScan scan = new MFScan();
                    Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetScanImage(tn, scan));
                    Assert.True(File.Exists(dev.File("main/c" + tn + ".micr")));
                }
            }
        }

        [Fact]
        public void TheNumberOfDocumentsStopsTheRun()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                AddChecks(dev, 3);
                // With three checks in the feeder and a limit of 2, the run still ends with
                // SUCCESS. c2 is expected in main, and c3 is left untouched in the feeder.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetNumberOfDocuments(2));

                Assert.Equal(ErrorCode.SUCCESS, Run(dev, dev.Device.SCNMICRFunctionContinuously));

                Assert.True(File.Exists(dev.File("main/c2.micr")));
                Assert.True(File.Exists(dev.File("feeder/c3.micr")));
            }
        }

        [Fact]
        public void ADecisionFromTheCallbackTakesThePocketAndStamp()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // The callback sends any amount over 100000 to the sub pocket with a stamp. Here
                // 250000 (c2) and 990000 (c4) qualify, while 1000 and 500 go to main. The log then
                // holds "stamp 2" and "stamp 4", keyed by transaction number.
                string[] amounts = { "0000001000", "0000250000", "0000000500", "0000990000" };
                for (int i = 0; i < amounts.Length; i++) Checks.Add(dev, "c" + (i + 1), "T011000015T 10" + (i + 1) + "U A" + amounts[i] + "A");
                dev.Device.SetTransactionNumber(1);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetWaterfallMode(WaterfallMode.WATERFALL_MODE_STANDARD));

                Run(dev, dev.Device.SCNMICRFunctionContinuously, (tn, main) =>
                {
                    // The decision is made at MF_DATARECEIVE_DONE, when GetMicrText can already
                    // read this document's MICR data. A document with no decision keeps the
                    // default main pocket. Run's result is not asserted in this test.
                    if (main != MainStatus.MF_DATARECEIVE_DONE) return;
                    MFMicr read = new MFMicr();
                    read.Parsing = true;
                    if (dev.Device.GetMicrText(tn, read) == ErrorCode.SUCCESS && long.Parse(read.Amount) > 100000)
                        dev.Device.SetBehaviorToScnResult(MfEject.MF_EJECT_SUB_POCKET, MfStamp.MF_STAMP_ENABLE, MfProcessContinue.MF_PROCESS_CONTINUE_OVERLAP);
                });

                Assert.True(File.Exists(dev.File("main/c1.micr")));
                Assert.True(File.Exists(dev.File("sub/c2.micr")));
                Assert.True(File.Exists(dev.File("main/c3.micr")));
                Assert.True(File.Exists(dev.File("sub/c4.micr")));
                Assert.Equal(new[] { "stamp 2", "stamp 4" }, dev.Log);
            }
        }

        [Fact]
        public void WaterfallInheritKeepsTheDecidedPocketAndCancelStops()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                AddChecks(dev, 3);
                dev.Device.SetTransactionNumber(1);
                // In this mode c1's sub-pocket decision is the one the test name says is kept. c2
                // is given sub as well, but with MF_PROCESS_CONTINUE_CANCEL, which ends the run
                // before c3 is fed.
                dev.Device.SetWaterfallMode(WaterfallMode.WATERFALL_MODE_INHERIT_POCKET);

                Run(dev, dev.Device.SCNMICRFunctionContinuously, (tn, main) =>
                {
                    if (main != MainStatus.MF_DATARECEIVE_DONE) return;
                    if (tn == 1) dev.Device.SetBehaviorToScnResult(MfEject.MF_EJECT_SUB_POCKET, MfStamp.MF_STAMP_DISABLE, MfProcessContinue.MF_PROCESS_CONTINUE_OVERLAP);
                    if (tn == 2) dev.Device.SetBehaviorToScnResult(MfEject.MF_EJECT_SUB_POCKET, MfStamp.MF_STAMP_DISABLE, MfProcessContinue.MF_PROCESS_CONTINUE_CANCEL);
                });

                Assert.True(File.Exists(dev.File("sub/c1.micr")));
                Assert.True(File.Exists(dev.File("sub/c2.micr")));
                Assert.True(File.Exists(dev.File("feeder/c3.micr")));
                // In a fresh run with no callback, c3 is expected to go to main, not to the pocket
                // decided in the earlier run.
                Assert.Equal(ErrorCode.SUCCESS, Run(dev, dev.Device.SCNMICRFunctionContinuously));
                Assert.True(File.Exists(dev.File("main/c3.micr")));
                // The cast value (MfEject)1 is expected to be refused with ERR_PARAM.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SetBehaviorToScnResult((MfEject)1, MfStamp.MF_STAMP_DISABLE, MfProcessContinue.MF_PROCESS_CONTINUE_OVERLAP));
            }
        }

        [Fact]
        public void AnErrorEjectSettingLetsTheRunGoOn()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "c1", "T011000015T 101U");
                // c2 has no .micr file, so its front image is the file the test checks. With
                // ERROREJECT_CONTINUE_SUB_POCKET set for ERROREJECT_MICR_NODATA, c2 goes to sub
                // and c3 is still read into main.
                Checks.Add(dev, "c2", null);
                Checks.Add(dev, "c3", "T011000015T 103U");
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SelectErrorEjectAtContinuously(ErrorEjectError.ERROREJECT_MICR_NODATA, ErrorEjectSetting.ERROREJECT_CONTINUE_SUB_POCKET));

                Assert.Equal(ErrorCode.SUCCESS, Run(dev, dev.Device.SCNMICRFunctionContinuously));

                Assert.True(File.Exists(dev.File("sub/c2.front.png")));
                Assert.True(File.Exists(dev.File("main/c3.micr")));
            }
        }

        [Fact]
        public void WithoutErrorEjectSettingAnErrorStopsTheRun()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // Without an error-eject setting, c1's missing MICR data ends the run, and
                // ERR_MICR_NODATA becomes the final sub status. c1 is still ejected to sub, and c2
                // stays in the feeder.
                Checks.Add(dev, "c1", null);
                Checks.Add(dev, "c2", "T011000015T 102U");

                Assert.Equal(ErrorCode.ERR_MICR_NODATA, Run(dev, dev.Device.SCNMICRFunctionContinuously));

                Assert.True(File.Exists(dev.File("sub/c1.front.png")));
                Assert.True(File.Exists(dev.File("feeder/c2.micr")));
                // The cast value (ErrorEjectError)9 is expected to be refused with ERR_PARAM.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SelectErrorEjectAtContinuously((ErrorEjectError)9, ErrorEjectSetting.ERROREJECT_STOP));
            }
        }

        [Fact]
        public void PostPrintEndorsesBeforeReading()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                AddChecks(dev, 1);
                MFPrint print = new MFPrint();
                print.String[EndorsementLine.MF_PRINT_LINE_1] = "FOR DEPOSIT ONLY";
                dev.Device.SCNMICRFunctionPostPrint(print, FunctionType.MF_SET_PRINT_PARAM);
                List<string> order = new List<string>();
                // The endorsement event only arrives after StartEndorsementSetStatusBack. It
                // writes into the same list as the status callback, so the two kinds of event are
                // interleaved in the order they happen.
                dev.Device.StartEndorsementStatusCallback += (tn, port) => order.Add("endorse");
                dev.Device.StartEndorsementSetStatusBack();

                Assert.Equal(ErrorCode.SUCCESS, Run(dev, dev.Device.SCNMICRFunctionPostPrint, (tn, main) => order.Add(main.ToString())));

                // Only the first four entries are compared. The endorsement must fall after
                // MF_CHECKPAPER_PROCESS_START and before MF_DATARECEIVE_START, which means
                // printing happens before reading.
                Assert.Equal(new[] { "MF_FUNCTION_START", "MF_CHECKPAPER_PROCESS_START", "endorse", "MF_DATARECEIVE_START" }, order.GetRange(0, 4));
                Assert.Equal(new[] { "endorse 0 line 1 type 0 direction 1 font 1 scale 0x11 attr 0x0: FOR DEPOSIT ONLY" }, dev.Log);
            }
        }

        [Fact]
        public void CodesOutsideThoseAFunctionTakesAreRefused()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // These are the overloads without a parameter object. Unlike Run, which sends
                // MF_SET_MICR_PARAM with an MFMicr, here that code and the others are expected to
                // be refused with ERR_PARAM. PrintCutSheet refuses MF_SET_MICR_PARAM even when
                // given an MFMicr.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SCNMICRFunctionContinuously(FunctionType.MF_CONTINUE));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SCNMICRFunctionPostPrint(FunctionType.MF_MICR_RETRANS));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.SCNMICRFunctionContinuously(FunctionType.MF_SET_MICR_PARAM));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.PrintCutSheet(new MFMicr(), FunctionType.MF_SET_MICR_PARAM));
            }
        }
    }
}
