/*
 * Tests the crop image store, barcode decoding and OCR on images drawn in code. The store tests
 * first scan one check front, because cropping needs a scanned image. They then define numbered
 * crop areas, store crops under a file index, an ID and a tag, read them back as bytes or as an
 * Image, and clear them by any one of those keys or all at once. The decode tests save bitmaps to
 * the device folder or pass them in memory. They then read them through DecodeBarcode,
 * DecodeBarcodeMemory and GetOcrABText, with areas and symbol masks that either cover the content
 * or miss it.
 */
using System.Drawing;
using System.Drawing.Imaging;
using com.mivolix.bank.driver;
using Xunit;

namespace Mivolix.Bank.Driver.Tests
{
    /// <summary>The image store's enable is the driver's own (static): its tests run one after another here.</summary>
    public class ImageStoreTests
    {
        /// <summary>
        /// Returns a device that has just run MF_EXEC on one check with default base and front-scan
        /// parameters. That run gives ESCNStoreImage an image to crop; without it the store answers
        /// ERR_NO_IMAGE, as StoreErrorsAnswerWithTheirCodes shows. The base parameters have to be
        /// registered before MF_EXEC, which is refused on its own. The caller disposes the returned
        /// folder.
        /// </summary>
        private static DeviceFolder Scanned()
        {
            DeviceFolder dev = new DeviceFolder();
            Checks.Add(dev, "a", "T011000015T 1U");
            dev.Device.SCNMICRFunction(new MFBase(), FunctionType.MF_SET_BASE_PARAM);
            dev.Device.SCNMICRFunction(new MFScan(), FunctionType.MF_SET_SCAN_FRONT_PARAM);
            Checks.Run(dev.Device, FunctionType.MF_EXEC);
            return dev;
        }

        [Fact]
        public void CroppedImagesAreStoredRetrievedAndCleared()
        {
            using (DeviceFolder dev = Scanned())
            {
                // The store mode is set through the static ESCNEnable before any crop is stored,
                // so every test that uses the store sets it first.
                Assert.Equal(ErrorCode.SUCCESS, MFDevice.ESCNEnable(Storage.CROP_STORE_MEMORY));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNDefineCropArea(1, new Rectangle(0, 0, 300, 100)));
                // The four-int overload takes left, top, right and bottom edges. Area 2, given as
                // 10, 10, 60, 30, comes back at 116 as a 50 by 20 image (60 - 10 by 30 - 10).
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNDefineCropArea(2, 10, 10, 60, 30));
                // The arguments are file index, ID, tag and crop area. Index 2 is used twice, and
                // area 2 is used for both of its stores.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNStoreImage(1, "ID1", "TAG1", 1));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNStoreImage(2, "ID2", "TAG2", 2));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNStoreImage(3, "ID3", "TAG3", 2));
                // Three stored crops out of a capacity of 100 leave 97 free; clearing all three at
                // 119 to 122 brings the count back to 100.
                Assert.Equal(97, dev.Device.ESCNRemainingImages);
                int max;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNGetMaxCropAreas(out max));
                Assert.Equal(10, max);

                byte[] data;
                // Retrieval matches by file index when ID and tag are empty, or by ID when the
                // index is 0.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNRetrieveImage(1, "", "", out data));
                Image image;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNRetrieveImage(0, "ID2", null, out image));
                Assert.Equal(new Size(50, 20), image.Size);
                image.Dispose();

                // The flag chooses which key the clear uses: file index 1, then ID "ID2", then tag
                // "TAG3". Once index 1 is cleared, retrieving it answers ERR_NOT_FOUND.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNClearImage(ClearImageFlag.CROP_CLEAR_BY_FILEINDEX, 1, null, null));
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.ESCNRetrieveImage(1, "", "", out data));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNClearImage(ClearImageFlag.CROP_CLEAR_BY_FILEID, 0, "ID2", null));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNClearImage(ClearImageFlag.CROP_CLEAR_BY_IMAGETAGDATA, 0, null, "TAG3"));
                Assert.Equal(100, dev.Device.ESCNRemainingImages);
                // Clear-all removes the fresh crop too, so the count returns to 100, and a later
                // clear by an ID already gone answers ERR_NOT_FOUND.
                dev.Device.ESCNStoreImage(4, "ID4", "TAG4", 1);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNClearImage(ClearImageFlag.CROP_CLEAR_ALL_IMAGE, 0, null, null));
                Assert.Equal(100, dev.Device.ESCNRemainingImages);
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.ESCNClearImage(ClearImageFlag.CROP_CLEAR_BY_FILEID, 0, "ID2", null));
            }
        }

        [Fact]
        public void FilesStoreRotatedImages()
        {
            using (DeviceFolder dev = Scanned())
            {
                // In file mode each stored crop becomes one file under the folder's store
                // directory, so counting files counts crops.
                Assert.Equal(ErrorCode.SUCCESS, MFDevice.ESCNEnable(Storage.CROP_STORE_FILE));
                // With rotation on, area 1, defined as 300 wide by 100 high, comes back at 147 as
                // 100 by 300, with width and height swapped.
                dev.Device.ESCNRotate = Rotate.CROP_ROTATE_ENABLE;
                dev.Device.ESCNDefineCropArea(1, 0, 0, 300, 100);
                dev.Device.ESCNDefineCropArea(2, 0, 0, 50, 20);
                // Both crops share index 5 and ID "F" and differ only in their tag. Clearing T2
                // removes one file, and retrieving by tag T1 then finds the other.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNStoreImage(5, "F", "T1", 1));
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNStoreImage(5, "F", "T2", 2));

                Assert.Equal(2, System.IO.Directory.GetFiles(dev.File("store")).Length);
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNClearImage(ClearImageFlag.CROP_CLEAR_BY_IMAGETAGDATA, 0, null, "T2"));
                Image image;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.ESCNRetrieveImage(5, null, "T1", out image));
                Assert.Equal(new Size(100, 300), image.Size);
                image.Dispose();
                dev.Device.ESCNClearImage(ClearImageFlag.CROP_CLEAR_ALL_IMAGE, 0, null, null);
                // Clear-all in file mode also deletes the stored files, leaving the directory
                // empty.
                Assert.Empty(System.IO.Directory.GetFiles(dev.File("store")));
            }
        }

        [Fact]
        public void StoreErrorsAnswerWithTheirCodes()
        {
            // This device has scanned nothing, so storing from a defined area answers
            // ERR_NO_IMAGE.
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFDevice.ESCNEnable(Storage.CROP_STORE_MEMORY);
                dev.Device.ESCNDefineCropArea(1, 0, 0, 10, 10);
                Assert.Equal(ErrorCode.ERR_NO_IMAGE, dev.Device.ESCNStoreImage(1, "A", "B", 1));
                // An undefined area is reported as ERR_CROPAREAID even though there is also no
                // image, so the area check takes precedence. Area 11 is past the limit of ten that
                // ESCNGetMaxCropAreas reports.
                Assert.Equal(ErrorCode.ERR_CROPAREAID, dev.Device.ESCNStoreImage(1, "A", "B", 3));
                Assert.Equal(ErrorCode.ERR_CROPAREAID, dev.Device.ESCNDefineCropArea(11, 0, 0, 10, 10));
                // A negative edge coordinate is refused with ERR_PARAM.
                Assert.Equal(ErrorCode.ERR_PARAM, dev.Device.ESCNDefineCropArea(1, -1, 0, 10, 10));
                byte[] data;
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.ESCNRetrieveImage(9, null, null, out data));
                Image image;
                // The Image overload sets its out value to null when nothing matches.
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.ESCNRetrieveImage(9, null, null, out image));
                Assert.Null(image);
            }
        }

        [Fact]
        public void StoreSettingsComeBackAsSet()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                MFDevice d = dev.Device;
                // Defaults on a fresh device: no autosize, a cut size of 2112, no rotation, and a
                // 2112 by 1094 document size.
                Assert.Equal(AutoSize.CROP_AUTOSIZE_DISABLE, d.ESCNAutoSize);
                Assert.Equal(2112, d.ESCNCutSize);
                Assert.Equal(Rotate.CROP_ROTATE_DISABLE, d.ESCNRotate);
                Assert.Equal(new Size(2112, 1094), d.ESCNDocumentSize);
                d.ESCNAutoSize = AutoSize.CROP_AUTOSIZE_ENABLE;
                d.ESCNCutSize = 1500;
                d.ESCNDeSkew = 12;
                d.ESCNDocumentSize = new Size(1700, 800);
                Assert.Equal(AutoSize.CROP_AUTOSIZE_ENABLE, d.ESCNAutoSize);
                Assert.Equal(1500, d.ESCNCutSize);
                Assert.Equal(12, d.ESCNDeSkew);
                Assert.Equal(new Size(1700, 800), d.ESCNDocumentSize);
                // The property setters cannot return a code, so range checks show through the Set
                // methods. A deskew of 90, a cut size of -1 and a Rotate cast from 2 are all
                // refused.
                Assert.Equal(ErrorCode.ERR_PARAM, d.ESCNSetDeSkew(90));
                Assert.Equal(ErrorCode.ERR_PARAM, d.ESCNSetCutSize(-1));
                Assert.Equal(ErrorCode.ERR_PARAM, d.ESCNSetRotate((Rotate)2));
            }
        }
    }

    public class DecodeTests
    {
        [Fact]
        public void BarcodesAreDecodedFromAFileAndFromMemory()
        {
            // The image is drawn with a Code 39 symbol holding "90210", saved as PNG for the file
            // overload, and kept open for the memory overload.
            using (DeviceFolder dev = new DeviceFolder())
            using (Bitmap image = Checks.Image(6, 2.75, code39: "90210"))
            {
                image.Save(dev.File("code.png"), ImageFormat.Png);
                MFBarcode barcode = new MFBarcode();
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DecodeBarcode(dev.File("code.png"), barcode));
                // Decoded data comes back as raw bytes, read here as ASCII, with the reading
                // direction reported alongside.
                Assert.Equal("90210", System.Text.Encoding.ASCII.GetString(barcode.Data[0].Data));
                Assert.Equal(MfBarcodeDirection.MF_BARCODE_DIRECTION_LEFTRIGHT, barcode.Data[0].Direction);

                // Info[0] limits the search to one symbology and one rectangle. An area ending at
                // y 100 misses the symbol, and widening it to 250 reaches it.
                MFBarcode inArea = new MFBarcode();
                inArea.Info[0].SymbolMask = MfBarcodeSymbol.MF_BARCODE_SYMBOL_CODE39;
                inArea.Info[0].StartX = 0;
                inArea.Info[0].StartY = 0;
                inArea.Info[0].EndX = 1200;
                inArea.Info[0].EndY = 100;
                Assert.Equal(ErrorCode.ERR_BARCODE_NODATA, dev.Device.DecodeBarcodeMemory(image, inArea));
                inArea.Info[0].EndY = 250;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.DecodeBarcodeMemory(image, inArea));
                // On success the area's own Ret is set as well as the call's code, and the data
                // lands in Data[0].
                Assert.Equal(ErrorCode.SUCCESS, inArea.Info[0].Ret);
                Assert.Equal("90210", System.Text.Encoding.ASCII.GetString(inArea.Data[0].Data));

                // Masking to EAN/JAN makes the Code 39 symbol invisible, so the same area answers
                // ERR_BARCODE_NODATA.
                inArea.Info[0].SymbolMask = MfBarcodeSymbol.MF_BARCODE_SYMBOL_EAN_JAN;
                Assert.Equal(ErrorCode.ERR_BARCODE_NODATA, dev.Device.DecodeBarcodeMemory(image, inArea));
                // A file holding text instead of an image answers ERR_IMAGE_FILEOPEN, not a decode
                // error.
                dev.Write("bad.png", "no image");
                Assert.Equal(ErrorCode.ERR_IMAGE_FILEOPEN, dev.Device.DecodeBarcode(dev.File("bad.png"), barcode));
            }
        }

        /// <summary>
        /// Draws black 60-pixel bold monospace text on a white 1200 by 300 bitmap marked as 200
        /// dpi, which is 6 by 1.5 inches. The text starts at x 40, y 180, in the lower part of the
        /// image.
        /// </summary>
        private static Bitmap Text(string text)
        {
            Bitmap bmp = new Bitmap(1200, 300);
            bmp.SetResolution(200, 200);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericMonospace, 60, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                g.Clear(System.Drawing.Color.White);
                g.DrawString(text, font, Brushes.Black, 40, 180);
            }
            return bmp;
        }

        [Fact]
        public void OcrReadsTextInAnAreaOfAFile()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                using (Bitmap image = Text("AB12   CD34")) image.Save(dev.File("text.png"), ImageFormat.Png);
                MFOcrAb ocr = new MFOcrAb();
                // With a file source the first argument is 0 and the path is given. Under default
                // space handling the run of three spaces comes back as one, giving "AB12 CD34",
                // and a full read reports MF_RESULT_NONE.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetOcrABText(0, OcrImageSource.OCR_SOURCE_IMAGE_FILE, dev.File("text.png"), ocr));
                Assert.Equal("AB12 CD34", ocr.OcrText);
                Assert.Equal(MfResult.MF_RESULT_NONE, ocr.Result);

                // With spaces disabled and a numeric OCR-B font, the letters and blanks drop out
                // and the read is reported as partial.
                ocr.SpaceHandling = MfSpeceHandling.OCR_SPACE_DISABLE;
                ocr.OcrType = MfOcrType.MF_OCR_FONT_OCRB_NUM;
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetOcrABText(0, OcrImageSource.OCR_SOURCE_IMAGE_FILE, dev.File("text.png"), ocr));
                Assert.DoesNotContain(" ", ocr.OcrText);
                Assert.DoesNotContain("A", ocr.OcrText);
                Assert.Equal(MfResult.MF_RESULT_PARTIAL, ocr.Result);

                // top 10 mm from the bottom left corner: below the text, nothing to read
                ocr.Left = 0;
                ocr.Right = 150;
                ocr.Top = 0;
                ocr.Bottom = 10;
                // The origin is set on the device by its own call, not in MFOcrAb. When the area
                // holds nothing readable the call answers ERR_DATA_INVALID, and a missing file
                // answers ERR_IMAGE_FILEOPEN.
                dev.Device.SetOcrABAreaOrigin(OcrOrigin.OCR_ORIGIN_BOTTOM_LEFT);
                Assert.Equal(ErrorCode.ERR_DATA_INVALID, dev.Device.GetOcrABText(0, OcrImageSource.OCR_SOURCE_IMAGE_FILE, dev.File("text.png"), ocr));
                Assert.Equal(ErrorCode.ERR_IMAGE_FILEOPEN, dev.Device.GetOcrABText(0, OcrImageSource.OCR_SOURCE_IMAGE_FILE, dev.File("none.png"), ocr));
            }
        }

        [Fact]
        public void OcrReadsAScannedTransaction()
        {
            using (DeviceFolder dev = new DeviceFolder())
            {
                // The document has no MICR line, only the text image, and it is scanned under
                // transaction number 4.
                Checks.Add(dev, "a", null, Text("XY789"));
                dev.Device.SetTransactionNumber(4);
                dev.Device.SCNMICRFunction(new MFBase(), FunctionType.MF_SET_BASE_PARAM);
                dev.Device.SCNMICRFunction(new MFScan(), FunctionType.MF_SET_SCAN_FRONT_PARAM);
                Checks.Run(dev.Device, FunctionType.MF_EXEC);

                MFOcrAb ocr = new MFOcrAb();
                // With a transaction source the first argument is the transaction number and the
                // path is null; number 5 has no scan, so it answers ERR_NOT_FOUND.
                Assert.Equal(ErrorCode.SUCCESS, dev.Device.GetOcrABText(4, OcrImageSource.OCR_SOURCE_TRANSACTION_NUMBER, null, ocr));
                Assert.Equal("XY789", ocr.OcrText);
                Assert.Equal(ErrorCode.ERR_NOT_FOUND, dev.Device.GetOcrABText(5, OcrImageSource.OCR_SOURCE_TRANSACTION_NUMBER, null, ocr));
            }
        }
    }
}
