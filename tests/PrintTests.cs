/*
 * Checks printing through dev.Log, which holds one line per item that reached the printer. Each
 * line gives the kind of output, then the station, position, alignment, size, font, scale and
 * attributes in force, then the data. The tests cover direct printing, buffered printing released
 * by MF_PRT_EXEC, waiting for the validation slip, and endorsement during scans together with its
 * callbacks. They also cover template areas, which hold prints until TemplatePrint, and cut-sheet
 * runs that print buffered output on each sheet. Refused calls are expected to leave the log
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// The station part of a log line under default settings. Tests join it into expected lines
        /// so those lines differ only in what was changed.
        /// </summary>
        private const string Roll = "rollpaper pos 0,0 align left size 0,0";

        [Fact]
        public void TextIsPrintedWithTheSettingsAndFontInForce()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // A null font prints with the defaults, shown as font 1, scale 0x11 and attr 0x0.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintText("PLAIN", null));
                dev.Device.PrintStation = PrintingStation.MF_ST_VALIDATION;
                dev.Device.PrintAlignment = Alignment.MF_PRINT_ALIGNMENT_CENTER;
                dev.Device.PrintPosition = new Point(5, 7);
                // Font B with the W2_H2 scale, underline 1 and the true flag logs as font 2, scale
                // 0x22, attr 0x11. The scale packs width and height one digit each, so W1_H1 is
                // 0x11 and W1_H2 at 452 is 0x12.
                MFDeviceFont font = new MFDeviceFont(FontType.MF_PRINT_FONT_B, FontScale.MF_PRINT_FONT_W2_H2, UnderlineType.MF_PRINT_UNDERLINE_1, true);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintText("BOLD", font));

                // Station, alignment and position set through the properties stay in force for the
                // next print, and the first line shows the defaults in use before they were set.
                Assert.Equal(new[]
                {
                    "print " + Roll + " font 1 scale 0x11 attr 0x0: PLAIN",
                    "print validation pos 5,7 align center size 0,0 font 2 scale 0x22 attr 0x11: BOLD"
                }, dev.Log);
                int lines;
                // Only the validation-station print moves the slip-feed counter, so two prints
                // give 1.
                dev.Device.GetCounter(CounterIndex.SLIP_FEED_LINES, false, out lines);
                Assert.Equal(1, lines);
            }
        }

        [Fact]
        public void BarcodesImagesAndCutsArePrinted()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // The log gives each symbology as a number. The byte overload's data is written as
                // its ASCII text, so 0x41 0x42 appears as "AB".
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintBarCode("12345", Symbol.CODE_CODE39, TextPosition.HRI_BELOW));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintBarCode(new byte[] { 0x41, 0x42 }, Symbol.CODE_CODE128, TextPosition.HRI_NONE));
                // A 1 by 0.5 image logs as 200 by 100, the same whether it is printed from the
                // saved file or from memory.
                using (Bitmap logo = Checks.Image(1, 0.5))
                {
                    logo.Save(dev.File("logo.png"), System.Drawing.Imaging.ImageFormat.Png);
                    Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintImage(dev.File("logo.png")));
                    Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintMemoryImage(logo));
                }
                // A multi-tone print logs the two key codes it was given, here 32 and 33.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintMultipleToneImage(32, 33));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.AutoCutRollPaper(AutoCutType.AUTOCUT_FEEDANDCUT));

                Assert.Equal(new[]
                {
                    "barcode " + Roll + " font 1 scale 0x11 attr 0x0 symbol 108 hri below: 12345",
                    "barcode " + Roll + " font 1 scale 0x11 attr 0x0 symbol 110 hri none: AB",
                    "image " + Roll + " font 1 scale 0x11 attr 0x0 method 0: 200x100",
                    "image " + Roll + " font 1 scale 0x11 attr 0x0 method 0: 200x100",
                    "multitone image " + Roll + " font 1 scale 0x11 attr 0x0 keys 32 33",
                    "cut after feed"
                }, dev.Log);
            }
        }

        [Fact]
        public void UnreadableImagesAndBadBarcodesAreRefused()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // A file that is not an image, an undefined symbology and a null bitmap are each
                // refused before anything is printed.
                dev.Write("bad.png", "no image");
                Assert.Equal(ErrorCode.ERR_IMAGE_FILEOPEN, dev.Device.PrintImage(dev.File("bad.png")));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.PrintBarCode("1", (Symbol)99, TextPosition.HRI_NONE));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.PrintMemoryImage(null));
                Assert.Empty(dev.Log);
            }
        }

        [Fact]
        public void BufferedPrintsWaitForExecOrClear()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                dev.Device.PrintStation = PrintingStation.MF_ST_VALIDATION;
                // While buffering, prints are held and the log stays empty; MF_PRT_EXEC writes
                // them in the order given.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.BufferedPrint(PrintBuffer.MF_PRT_BUFFERING));
                dev.Device.PrintText("ONE", null);
                dev.Device.PrintText("TWO", null);
                Assert.Empty(dev.Log);
                // The station is switched to roll paper before the release, yet the counter still
                // reaches 2. So each held print keeps the validation station that was in force
                // when it was queued.
                dev.Device.PrintStation = PrintingStation.MF_ST_ROLLPAPER;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.BufferedPrint(PrintBuffer.MF_PRT_EXEC));
                Assert.Equal(2, dev.Log.Length);
                Assert.EndsWith("ONE", dev.Log[0]);
                Assert.EndsWith("TWO", dev.Log[1]);
                int lines;
                dev.Device.GetCounter(CounterIndex.SLIP_FEED_LINES, false, out lines);
                Assert.Equal(2, lines);

                dev.Device.BufferedPrint(PrintBuffer.MF_PRT_BUFFERING);
                dev.Device.PrintText("DROPPED", null);
                // MF_PRT_CLEAR drops the held print, so the following release adds nothing and the
                // log stays at two lines.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.BufferedPrint(PrintBuffer.MF_PRT_CLEAR));
                dev.Device.BufferedPrint(PrintBuffer.MF_PRT_EXEC);
                Assert.Equal(2, dev.Log.Length);
            }
        }

        [Fact]
        public void ValidationWaitsForThePaper()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // InsertValidation waits up to the given milliseconds for the folder's
                // validation/slip file and times out while it is absent. RemoveValidation waits
                // for the file to go and answers ERR_PAPER_EXIST while it is still there.
                Assert.Equal(ErrorCode.ERR_PAPERINSERT_TIMEOUT, dev.Device.InsertValidation(50));
                dev.Write("validation/slip", "");
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.InsertValidation(50));
                Assert.Equal(ErrorCode.ERR_PAPER_EXIST, dev.Device.RemoveValidation(50));
                File.Delete(dev.File("validation/slip"));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.RemoveValidation(50));
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.InsertValidation(-1));
            }
        }

        [Fact]
        public void EndorsementIsPrintedOnEachScannedDocument()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // Two documents scanned from transaction number 1 are endorsed as 1 and 2 in the
                // log.
                Checks.Add(dev, "a", "T011000015T 1U");
                Checks.Add(dev, "b", "T011000015T 2U");
                dev.Device.SetTransactionNumber(1);
                dev.Device.SetEndorseDirection(ElectricEndorseDirection.EENDORSE_DIRECTION_TOPBOTTOM);
                MFBase b = new MFBase();
                dev.Device.SCNMICRFunction(b, FunctionType.MF_SET_BASE_PARAM);
                MFPrint print = new MFPrint();
                print.PrintType = EndorsementType.MF_PRINT_TYPE_ELECTRIC_ENDORSE_ONLY;
                print.String[EndorsementLine.MF_PRINT_LINE_1] = "DEPOSIT";
                print.String[EndorsementLine.MF_PRINT_LINE_3] = "BANK";
                print.Font[EndorsementLine.MF_PRINT_LINE_3] = FontType.MF_PRINT_FONT_B;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRFunction(print, FunctionType.MF_SET_PRINT_PARAM));
                List<string> calls = new List<string>();
                // Each endorsement callback receives the transaction number and a port, which is
                // the folder's full path.
                dev.Device.StartEndorsementStatusCallback += (tn, port) => calls.Add("start " + tn + " " + (port == Path.GetFullPath(dev.Path)));
                dev.Device.EndEndorsementStatusCallback += (tn, port) => calls.Add("end " + tn);
                dev.Device.SCNMICRStatusCallback += (tn, main, sub, port) =>
                {
                    if (main != MainStatus.MF_DATARECEIVE_DONE || tn != 2) return;
                    dev.Device.UpdateEndorseText(new[] { "CHANGED", "", "" }, new[] { 0x1, 0, 0 },
                        new[] { FontType.MF_PRINT_FONT_A, FontType.MF_PRINT_FONT_A, FontType.MF_PRINT_FONT_A },
                        new[] { FontScale.MF_PRINT_FONT_W1_H2, FontScale.MF_PRINT_FONT_W1_H1, FontScale.MF_PRINT_FONT_W1_H1 });
                    dev.Device.SCNPrintText(2, "EXTRA", null);
                    using (Bitmap mark = Checks.Image(0.5, 0.25)) dev.Device.SCNPrintMemoryImage(2, mark);
                };
                // The start and end callbacks fire only after their status-backs are enabled, and
                // SCNMICRSetStatusBack is needed for the handler above.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.StartEndorsementSetStatusBack());
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.EndEndorsementSetStatusBack());
                dev.Device.SCNMICRSetStatusBack();

                // Each run feeds one document, giving one start and one end call per document.
                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                Assert.Equal(new[]
                {
                    "endorse 1 line 1 type 2 direction 2 font 1 scale 0x11 attr 0x0: DEPOSIT",
                    "endorse 1 line 3 type 2 direction 2 font 2 scale 0x11 attr 0x0: BANK",
                    "endorse 2 line 1 type 2 direction 2 font 1 scale 0x12 attr 0x1: CHANGED",
                    "endorse 2 text font 1 scale 0x11 attr 0x0: EXTRA",
                    "endorse 2 image 100x50"
                }, dev.Log);
                Assert.Equal(new[] { "start 1 True", "end 1", "start 2 True", "end 2" }, calls);

                // After both status-backs are cancelled, document c is still endorsed but the call
                // list stays at four. Its line is still "CHANGED", so UpdateEndorseText lasts for
                // later documents.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.StartEndorsementCancelStatusBack());
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.EndEndorsementCancelStatusBack());
                Checks.Add(dev, "c", "T011000015T 3U");
                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Assert.Equal(4, calls.Count);
                Assert.EndsWith("CHANGED", dev.Log[5]);

                // Registering a new MFPrint replaces the updated text, and its defaults give attr
                // 0x0 on "NEXT".
                MFPrint next = new MFPrint();
                next.String[EndorsementLine.MF_PRINT_LINE_1] = "NEXT";
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SCNMICRFunction(next, FunctionType.MF_SET_PRINT_PARAM));
                Checks.Add(dev, "d", "T011000015T 4U");
                Checks.Run(dev.Device, FunctionType.MF_EXEC);
                Assert.EndsWith("attr 0x0: NEXT", dev.Log[6]);
            }
        }

        [Fact]
        public void TemplateAreasHoldTheirPrints()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // Each area line holds name, x, y, width and height, with optional unit and
                // rotation. The "#" line is not counted, so two areas load, and the log's "unit 1
                // rotate 90" comes from the last two fields of "amount".
                dev.Write("template.txt", "# areas\npayee 10 20 300 40\namount 400 20 120 40 1 90\n");
                int count;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.LoadTemplatePrintArea(dev.File("template.txt"), out count));
                Assert.Equal(2, count);

                MFPrintAreaInfo info = new MFPrintAreaInfo();
                // Selecting an area by name fills info from the file and gives the prints that
                // follow the id 7. Those prints go into the area, so PrintText adds nothing to the
                // log yet.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetTemplatePrintArea(AreaSelectMode.SELECTPRINTAREA_AREANAME, "amount", info, 7));
                Assert.Equal(400, info.OriginX);
                Assert.Equal(ImageMeasure.MEASURE_INCH_01, info.Measure);
                Assert.Equal(ImageRotate.IMAGEROTATE_90, info.Rotate);
                dev.Device.PrintText("$125.00", null);
                Assert.Empty(dev.Log);

                // EXEC_NOCLEAR prints and keeps the data, and EXEC prints and clears it. So the
                // first two calls each print the same line and the third finds nothing.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.TemplatePrint(TemplatePrintMode.TEMPLATEPRINT_EXEC_NOCLEAR));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.TemplatePrint(TemplatePrintMode.TEMPLATEPRINT_EXEC));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.TemplatePrint(TemplatePrintMode.TEMPLATEPRINT_EXEC));
                string line = "template 7 area 400,20 120x40 unit 1 rotate 90: print " + Roll + " font 1 scale 0x11 attr 0x0: $125.00";
                Assert.Equal(new[] { line, line }, dev.Log);

                MFPrintAreaInfo direct = new MFPrintAreaInfo();
                direct.OriginX = 1;
                direct.Width = 50;
                // A DIRECT area takes its geometry from the info given. ClearTemplatePrintData
                // drops id 8's data once, and a second clear answers ERR_NOT_FOUND.
                dev.Device.SetTemplatePrintArea(AreaSelectMode.SELECTPRINTAREA_DIRECT, null, direct, 8);
                dev.Device.PrintText("GONE", null);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ClearTemplatePrintData(8));
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.ClearTemplatePrintData(8));
                // Info may be null when selecting by name. TEMPLATEPRINT_CLEAR discards "ALSO
                // GONE", so the next EXEC leaves the log at two lines.
                dev.Device.SetTemplatePrintArea(AreaSelectMode.SELECTPRINTAREA_AREANAME, "payee", null, 9);
                dev.Device.PrintText("ALSO GONE", null);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.TemplatePrint(TemplatePrintMode.TEMPLATEPRINT_CLEAR));
                dev.Device.TemplatePrint(TemplatePrintMode.TEMPLATEPRINT_EXEC);
                Assert.Equal(2, dev.Log.Length);
            }
        }

        [Fact]
        public void MissingTemplatesAndAreasAreErrors()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                int count;
                // A missing file and an unknown area name both answer ERR_NOT_FOUND, while a
                // non-numeric field in the file is ERR_PARAM.
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.LoadTemplatePrintArea(dev.File("none.txt"), out count));
                dev.Write("template.txt", "payee 10 20 300 40\n");
                dev.Device.LoadTemplatePrintArea(dev.File("template.txt"), out count);
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.SetTemplatePrintArea(AreaSelectMode.SELECTPRINTAREA_AREANAME, "amount", null, 1));
                dev.Write("bad.txt", "payee ten\n");
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.LoadTemplatePrintArea(dev.File("bad.txt"), out count));
            }
        }

        [Fact]
        public void CutSheetsArePrintedAndScanned()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Checks.Add(dev, "s1", null);
                Checks.Add(dev, "s2", null);
                Checks.Add(dev, "s3", null);
                dev.Device.SetTransactionNumber(1);
                // Two sheets are to be printed and scanned from the three fed, so the third stays
                // in the feeder as 549 checks.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.SetPrintCutSheetSettings(2, ScanEnable.BI_PRINTCUTSHEET_SCAN));
                dev.Device.BufferedPrint(PrintBuffer.MF_PRT_BUFFERING);
                // The buffered text is held, then printed onto each cut sheet, giving one "cut
                // sheet n" line per sheet.
                dev.Device.PrintText("STATEMENT", null);
                MFBase b = new MFBase();
                MFScan front = new MFScan();
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintCutSheet(b, FunctionType.MF_SET_BASE_PARAM));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.PrintCutSheet(front, FunctionType.MF_SET_SCAN_FRONT_PARAM));
                // RunToFunctionDone starts the run, waits for it to finish and returns the run's
                // code rather than the immediate one.
                Assert.Equal(ErrorCode.SUCCESS, Checks.RunToFunctionDone(dev.Device, () => dev.Device.PrintCutSheet(FunctionType.MF_EXEC)));

                string print = "print " + Roll + " font 1 scale 0x11 attr 0x0: STATEMENT";
                Assert.Equal(new[] { "cut sheet 1 " + print, "cut sheet 2 " + print }, dev.Log);
                // Sheet 2's scan is filed under transaction number 2, counting on from 1.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetScanImage(2, new MFScan()));
                Assert.True(File.Exists(dev.File("feeder/s3.front.png")));
                // The parameter objects registered with PrintCutSheet are kept reachable until the
                // run has finished.
                GC.KeepAlive(b);
                GC.KeepAlive(front);
            }
        }

        [Fact]
        public void CutSheetsNeedPaper()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFBase b = new MFBase();
                // With no sheet in the feeder and a 50 ms timeout, the run ends with
                // ERR_PAPERINSERT_TIMEOUT.
                b.Timeout = 50;
                dev.Device.PrintCutSheet(b, FunctionType.MF_SET_BASE_PARAM);
                Assert.Equal(ErrorCode.ERR_PAPERINSERT_TIMEOUT, Checks.RunToFunctionDone(dev.Device, () => dev.Device.PrintCutSheet(FunctionType.MF_EXEC)));
                GC.KeepAlive(b);
            }
        }
    }
}
