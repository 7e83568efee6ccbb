using System;
using System.Collections;
using System.Drawing;
using Color = com.mivolix.bank.driver.Color;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void PrintSettingsComeBackAsSet()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFDevice d = dev.Device;
                d.PrintStation = PrintingStation.MF_ST_VALIDATION;
                d.PrintAlignment = Alignment.MF_PRINT_ALIGNMENT_RIGHT;
                d.PrintPosition = new Point(10, 20);
                d.PrintSize = new Size(300, 40);
                Assert.Equal(ErrorCode.SUCCESS, d.SetPrintControl(PrintSpeed.MF_PRINT_SPEED_HIGH, PrintDirection.MF_PRINT_DIRECTION_SINGLE));
                Assert.Equal(ErrorCode.SUCCESS, d.SetPrintImageMethod(PrintImageType.PRINTIMAGEMETHOD_MULTITONE));
                Assert.Equal(ErrorCode.SUCCESS, d.SetPrintCutSheetSettings(3, ScanEnable.BI_PRINTCUTSHEET_NOSCAN));
                Assert.Equal(ErrorCode.SUCCESS, d.SetEndorseDirection(ElectricEndorseDirection.EENDORSE_DIRECTION_RIGHTLEFT));

                Assert.Equal(PrintingStation.MF_ST_VALIDATION, d.PrintStation);
                Assert.Equal(Alignment.MF_PRINT_ALIGNMENT_RIGHT, d.PrintAlignment);
                Assert.Equal(new Point(10, 20), d.PrintPosition);
                Assert.Equal(new Size(300, 40), d.PrintSize);
                PrintSpeed speed;
                PrintDirection direction;
                Assert.Equal(ErrorCode.SUCCESS, d.GetPrintControl(out speed, out direction));
                Assert.Equal(PrintSpeed.MF_PRINT_SPEED_HIGH, speed);
                Assert.Equal(PrintDirection.MF_PRINT_DIRECTION_SINGLE, direction);
                PrintImageType method;
                d.GetPrintImageMethod(out method);
                Assert.Equal(PrintImageType.PRINTIMAGEMETHOD_MULTITONE, method);
                int number;
                ScanEnable scan;
                d.GetPrintCutSheetSettings(out number, out scan);
                Assert.Equal(3, number);
                Assert.Equal(ScanEnable.BI_PRINTCUTSHEET_NOSCAN, scan);
            }
        }

        [Fact]
        public void PrintSettingsOutOfRangeAreRefused()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFDevice d = dev.Device;
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetPrintPosition(-1, 0));
                // 0x10000 is one past the largest 16-bit value.
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetPrintSize(0, 0x10000));
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetPrintStation((PrintingStation)0x40));
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetPrintAlignment((Alignment)5));
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetPrintControl((PrintSpeed)3, PrintDirection.MF_PRINT_DIRECTION_DOUBLE));
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetEndorseDirection((ElectricEndorseDirection)0));
                // A refused setting records ERR_PARAM in LastError and leaves the old value in
                // place. The print station is still the roll paper default.
                Assert.Equal(ErrorCode.ERR_PARAM, d.LastError);
                Assert.Equal(PrintingStation.MF_ST_ROLLPAPER, d.PrintStation);
            }
        }

        [Fact]
        public void ScanAreasAndCroppingAreasComeBack()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFDevice d = dev.Device;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNSetScanArea(new Rectangle(10, 20, 100, 50)));
                Rectangle area;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNGetScanArea(out area));
                Assert.Equal(new Rectangle(10, 20, 100, 50), area);
                int sx, sy, ex, ey;
                d.SCNGetScanArea(out sx, out sy, out ex, out ey);
                // The four-value form gives corners: start 10,20 plus size 100 x 50 ends at
                // 110,70.
                Assert.Equal(new[] { 10, 20, 110, 70 }, new[] { sx, sy, ex, ey });
                Assert.Equal(ErrorCode.ERR_PARAM, d.SCNSetScanArea(0, 0, 256, 10));

                Assert.Equal(ErrorCode.SUCCESS, d.SCNSetCroppingArea(1, new Rectangle(0, 0, 50, 30)));
                // This overload takes an id, then start and end corners; it reads back as
                // Rectangle(5, 6, 2, 2).
                Assert.Equal(ErrorCode.SUCCESS, d.SCNSetCroppingArea(2, 5, 6, 7, 8));
                byte[] bytes;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNGetCroppingAreas(out bytes));
                // Each area is stored as its id followed by start and end coordinates, in id
                // order.
                Assert.Equal(new byte[] { 1, 0, 0, 50, 30, 2, 5, 6, 7, 8 }, bytes);
                Assert.Equal(ErrorCode.SUCCESS, d.SCNDeleteCroppingArea(1));
                Hashtable areas;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNGetCroppingAreas(out areas));
                Assert.Single(areas);
                Assert.Equal(new Rectangle(5, 6, 2, 2), areas[(byte)2]);
                // Deleting an id that is already gone is refused with ERR_CROPAREAID.
                Assert.Equal(ErrorCode.ERR_CROPAREAID, d.SCNDeleteCroppingArea(1));
            }
        }

        [Fact]
        public void ImageSettingsComeBackAsSet()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFDevice d = dev.Device;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNSetImageFormat(Format.EPS_BI_SCN_JPEGHIGH));
                Format format;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNGetImageFormat(out format));
                Assert.Equal(Format.EPS_BI_SCN_JPEGHIGH, format);

                Assert.Equal(ErrorCode.SUCCESS, d.SCNSetImageQuality(ColorDepth.EPS_BI_SCN_1BIT, 0.5, Color.EPS_BI_SCN_MONOCHROME, ExOption.EPS_BI_SCN_MANUAL));
                ColorDepth depth;
                double threshold;
                Color color;
                ExOption option;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNGetImageQuality(out depth, out threshold, out color, out option));
                Assert.Equal(ColorDepth.EPS_BI_SCN_1BIT, depth);
                // The threshold is stored on a 0 to 127 scale: 0.5 becomes 63 and reads back as
                // 63/127, about 0.496, so the comparison allows a tolerance.
                Assert.Equal(63 / 127.0, threshold, 6);
                Assert.Equal(Color.EPS_BI_SCN_MONOCHROME, color);
                Assert.Equal(ExOption.EPS_BI_SCN_MANUAL, option);
                // NaN is accepted as a threshold and comes back as NaN.
                d.SCNSetImageQuality(ColorDepth.EPS_BI_SCN_8BIT, double.NaN, Color.EPS_BI_SCN_MONOCHROME, ExOption.EPS_BI_SCN_SHARP);
                d.SCNGetImageQuality(out depth, out threshold, out color, out option);
                Assert.True(double.IsNaN(threshold));
                Assert.Equal(ErrorCode.ERR_PARAM, d.SCNSetImageQuality(ColorDepth.EPS_BI_SCN_8BIT, 1.5, Color.EPS_BI_SCN_COLOR, ExOption.EPS_BI_SCN_SHARP));
                // 24-bit depth cannot be combined with monochrome.
                Assert.Equal(ErrorCode.ERR_PARAM, d.SCNSetImageQuality(ColorDepth.EPS_BI_SCN_24BIT, 0, Color.EPS_BI_SCN_MONOCHROME, ExOption.EPS_BI_SCN_SHARP));

                Assert.Equal(ErrorCode.SUCCESS, d.SCNSetImageTypeOption(ImageTypeOption.EPS_BI_SCN_OPTION_DROPOUT_RED));
                ImageTypeOption typeOption;
                d.SCNGetImageTypeOption(out typeOption);
                Assert.Equal(ImageTypeOption.EPS_BI_SCN_OPTION_DROPOUT_RED, typeOption);

                Assert.Equal(ErrorCode.SUCCESS, d.SCNSetImageAdjustment((Brightness)10, (Contrast)(-5), Gamma.EPS_BI_SCN_GAMMA_22));
                Brightness brightness;
                Contrast contrast;
                Gamma gamma;
                d.SCNGetImageAdjustment(out brightness, out contrast, out gamma);
                // Brightness and contrast keep their signed values; GAMMA_22 reads back as 0x16,
                // which is 22.
                Assert.Equal(new[] { 10, -5, 0x16 }, new[] { (int)brightness, (int)contrast, (int)gamma });
                Assert.Equal(ErrorCode.ERR_PARAM, d.SCNSetImageAdjustment(Brightness.EPS_BI_SCN_BRIGHTNESS_NONE, Contrast.EPS_BI_SCN_CONTRAST_NONE, (Gamma)3));
            }
        }

        [Fact]
        public void SettingsWithoutGetAreTakenOrRefused()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFDevice d = dev.Device;
                Assert.Equal(ErrorCode.SUCCESS, d.SCNSelectScanUnit(ScanUnit.EPS_BI_SCN_UNIT_CARD));
                Assert.Equal(ErrorCode.SUCCESS, d.SCNSelectScanFace(ScanSide.MF_SCAN_FACE_BACK));
                Assert.Equal(ErrorCode.SUCCESS, d.SCNSelectScanImage(ImageType.MF_SCAN_IMAGE_INFRARED));
                Assert.Equal(ErrorCode.SUCCESS, d.MICRSelectDataHandling(CharSelect.MF_CONTINUE_ANALYSIS, DetailSelect.MF_DETAILINFO_ADDED, MfErrorSelect.MF_ERROR_SELECT_DETECT));
                Assert.Equal(ErrorCode.SUCCESS, d.MICRClearSpaces(RemoveSpace.CLEAR_SPACE_ENABLE));
                Assert.Equal(ErrorCode.SUCCESS, d.SetOcrABAreaOrigin(OcrOrigin.OCR_ORIGIN_BOTTOM_RIGHT));
                Assert.Equal(ErrorCode.SUCCESS, d.SetPaperThickness(12));
                Assert.Equal(ErrorCode.SUCCESS, d.SelectJamDetect(JamDetect.EPS_BI_JAM_DETECT_NOT_USE_UPPER_LEFT_SENSOR));
                Assert.Equal(ErrorCode.SUCCESS, d.SetConfigure(ConfigID.MF_CONFIG_ID_MICR_RECOG, ConfigType.MF_CONFIG_TYPE_MICR_RECOG_CCCC));
                // Only some of these settings reach the log, and the log keeps the order in which
                // they were applied.
                Assert.Equal(new[] { "scan unit card", "scan image infrared", "paper thickness 12", "jam detect without upper left sensor", "configure 2 1" }, dev.Log);

                Assert.Equal(ErrorCode.ERR_PARAM, d.SCNSelectScanFace((ScanSide)2));
                Assert.Equal(ErrorCode.ERR_PARAM, d.MICRClearSpaces((RemoveSpace)2));
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetOcrABAreaOrigin((OcrOrigin)4));
                Assert.Equal(ErrorCode.ERR_PARAM, d.SetConfigure((ConfigID)4, ConfigType.MF_CONFIG_TYPE_2ND_RECEIPT_DISABLE));
            }
        }

        [Fact]
        public void SettingsFileSetsWhatItNames()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // The settings file may contain comment lines and spaces around '=', and numbers
                // may be written in hex: 0x20 is 32.
                dev.Write("settings.txt", "# stand-in settings\nImageFormat = 3\nPrintStation=2\nTransactionNumber=0x20\n");
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.LoadAPISettings(dev.File("settings.txt")));
                Format format;
                dev.Device.SCNGetImageFormat(out format);
                Assert.Equal(Format.EPS_BI_SCN_BITMAP, format);
                Assert.Equal(PrintingStation.MF_ST_VALIDATION, dev.Device.PrintStation);
                Assert.Equal(32, dev.Device.TransactionNumber);

                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.LoadAPISettings(dev.File("missing.txt")));
                dev.Write("bad.txt", "NoSuchSetting=1\n");
                // An unknown key or an out-of-range value fails the whole load with ERR_PARAM.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.LoadAPISettings(dev.File("bad.txt")));
                dev.Write("range.txt", "ImageFormat=9\n");
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.LoadAPISettings(dev.File("range.txt")));
            }
        }

        [Fact]
        public void MaintenanceIsLogged()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.MICRCleaning());
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.InkHeadCleaning());
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.RingBuzzer(MfBuzzerTone.MF_BUZZER_TONE_LOW, 2, 100, 50));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.OpenDrawer(Drawer.EPS_BI_DRAWER_1, OpenPulse.EPS_BI_PLUSE_200));
                // A refused drawer number writes nothing to the log.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.OpenDrawer((Drawer)2, OpenPulse.EPS_BI_PLUSE_200));

                Assert.Equal(new[] { "cleaning micr", "cleaning ink head", "buzzer tone 1 count 2 on 100 off 50", "drawer 1 pulse 200%" }, dev.Log);
            }
        }
    }
}
