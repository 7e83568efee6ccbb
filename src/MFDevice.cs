using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;

using com.mivolix.bank.driver;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// MFDevice Library
    /// </summary>
    public class MFDevice
    {
        #region Delegate
        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event that occurs when the print device's status changes or an 
        /// error occurs, using an <see cref="com.mivolix.bank.driver.ASB"/>.
        /// </summary>
        public delegate void StatusCallbackHandler(ASB asb);

        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event that occurs when the print device's status changes or an 
        /// error occurs, using an <see cref="com.mivolix.bank.driver.ASB"/>  and Port Name
        /// </summary>
        public delegate void StatusCallbackHandlerEx(ASB asb, string portName);

        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event that occurs when the status of the ink mechanism changes 
        /// or an ink-related event occurs, using an 
        /// <see cref="com.mivolix.bank.driver.InkASB"/>.
        /// <seealso cref="com.mivolix.bank.driver.InkASB"/>
        /// </summary>
        public delegate void InkStatusCallbackHandler(InkASB ink);

        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event that occurs when the status of the ink mechanism changes 
        /// or an ink-related event occurs, using an 
        /// <see cref="com.mivolix.bank.driver.InkASB"/>.
        /// <seealso cref="com.mivolix.bank.driver.InkASB"/>
        /// </summary>
        public delegate void InkStatusCallbackHandlerEx(InkASB ink, string portName);

        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event that occurs when the scan to check and MICR recognition 
        /// processing is completed or an error occurs.
        /// </summary>
        public delegate void SCNMICRStatusCallbackHandler(
            int transactionNumber,
            MainStatus mainStatus,
            ErrorCode subStatus,
            string portName);

        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event that occurs when the issue endorsement processing is 
        /// completed.
        /// </summary>
        public delegate void StartEndorsementStatusCallbackHandler(
            int TransactionNumber, string portName);

        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event that occurs when the collection endorument processing is 
        /// completed.
        /// </summary>
        public delegate void EndEndorsementStatusCallbackHandler(
            int TransactionNumber, string portName);

        /// <summary>
        /// Specifies the method signature of the method that handles the 
        /// event of completion.
        /// </summary>
        public delegate void MfDoneHandler();
        #endregion

        #region Constants
        /// <summary>
        /// INFINITE and WAIT_FAILED share 0xFFFFFFFF, and WAIT_OBJECT_0 equals STATUS_WAIT_0. The
        /// first of each pair is a timeout argument and the second a return value, so they are
        /// never compared with each other.
        /// </summary>
        internal const UInt32 INFINITE = 0xFFFFFFFF;
        internal const UInt32 STATUS_WAIT_0 = 0x00000000;
        internal const UInt32 STATUS_ABANDONED_WAIT_0 = 0x00000080;
        internal const UInt32 WAIT_FAILED = 0xFFFFFFFF;
        internal const UInt32 WAIT_OBJECT_0 = 0x00000000;
        internal const UInt32 WAIT_ABANDONED = 0x00000080;

        /// <summary>
        /// Capacity of the read buffer used by the string overloads of DirectIOEx and
        /// DirectSendRead. A longer reply is cut to 250 bytes.
        /// </summary>
        private const int SIZE = 250;
        /// <summary>
        /// Every printer status from the driver (the Status property, GetRealStatus and the status
        /// callback) is ANDed with this mask before it is cast to ASB. Bits outside the mask never
        /// reach callers.
        /// </summary>
        private const int ASBMASK = 0x6F6F6FFF;
        /// <summary>
        /// Ink status mask: 0x002F | 0x100 | 0x200 = 0x032F. It is applied to InkStatus and to the
        /// ink callback. Example: a raw 0x0FFF reaches callers as 0x032F.
        /// </summary>
        private const short INKASBMASK = (short)(0x002F | 0x100 | 0x200);
        #endregion

        /// <summary>
        /// Waits until any one of the specified objects is set to the signaled state 
        /// or the time-out interval elapses.
        /// </summary>
        /// <param name="hHandle">One or more object handles.</param>
        /// <param name="dwMilliseconds">
        /// An interval in seconds for the function to return 
        /// if the conditions are not met.
        /// A value of INFINITE (0xFFFFFFFF) specifies infinity, and the function waits 
        /// until any one of the specified objects is signaled.
        /// When 0x00000000 is specified, the function tests the state of objects and 
        /// returns immediately.
        /// </param>
        /// <returns>
        /// If the function is successful, the return value is a value of the enumerator 
        /// that indicates the event for which the specified object has been set to the 
        /// signaled state.  If a time-out interval is exceeded, the function returns 
        /// number 0x00000102L whereas an error code is 0xFFFFFFFF. To get information 
        /// about this error, call GetLastError.
        /// </returns>
        [DllImport("Kernel32.dll")]
        internal static extern UInt32 WaitForSingleObject(IntPtr hHandle, UInt32 dwMilliseconds);
        /// <summary>
        /// Retrieves the calling thread's last-error code value.
        /// </summary>
        /// <returns>
        /// The return value is the calling thread's last-error code.
        /// </returns>
        [DllImport("Kernel32.dll")]
        internal static extern UInt32 GetLastError();

        /// <summary>
        /// Driver handle. 0 means not open, and IsValid requires a positive value. Negative values
        /// returned by the open call are error codes and are never stored here.
        /// </summary>
        private int m_iHandle;
        /// <summary>
        /// Holds the most recent failure. Only UpdateLastError, OpenMonPrinter, ResetLastError and
        /// the constructors write it.
        /// </summary>
        private ErrorCode m_LastError;
        /// <summary>
        /// Parameter objects last sent with MF_SET_* through SCNMICRFunction. ScanWait refreshes
        /// them after an asynchronous run. The MF_CLEAR_* calls drop them, and CloseMonPrinter
        /// drops some of them.
        /// </summary>
        private MFMicr m_Micr;
        private MFScan m_MfScanFront;
        private MFScan m_MfScanBack;
        private MFBase m_Base;
        private MFPrint m_Print;
        private MFProcess m_Process;
        private MFIqa m_Iqa;
        private MFBarcode m_BarcodeFront;
        private MFBarcode m_BarcodeBack;
        /// <summary>
        /// status callback control
        /// </summary>
        private LibWrapper.Callback myCallback;
        /// <summary>
        /// ink status callback control
        /// </summary>
        private LibWrapper.InkCallback myInkCallback;
        /// <summary>
        /// SCN/MICR status callback control
        /// </summary>
        private LibWrapper.StatusCallback myScanMicrCallback;
        /// <summary>
        /// Start endorsement status callback control
        /// </summary>
        private LibWrapper.StartEndorsementCallback myStartEndorsementCallback;
        /// <summary>
        /// End endorsement status callback control
        /// </summary>
        private LibWrapper.EndEndorsementCallback myEndEndorsementCallback;

        /// <summary>
        /// The myCallback, myInkCallback, myScanMicrCallback, myStartEndorsementCallback and
        /// myEndEndorsementCallback fields above keep each delegate handed to the driver reachable
        /// for as long as this object lives. A delegate passed to native code only as a local could
        /// be garbage-collected while the driver still calls it. The handler fields below are what
        /// those delegates forward to.
        /// </summary>
        private StatusCallbackHandler m_StatusCallback;
        private StatusCallbackHandlerEx m_StatusCallbackEx;
        private InkStatusCallbackHandler m_InkStatusCallback;
        private InkStatusCallbackHandlerEx m_InkStatusCallbackEx;
        private SCNMICRStatusCallbackHandler m_SCNMICRStatusCallback;
        private StartEndorsementStatusCallbackHandler m_StartEndorsementStatusCallback;
        private EndEndorsementStatusCallbackHandler m_EndEndorsementStatusCallback;
        private MfDoneHandler m_MfDone;

        /// <summary>
        /// Occur when printer ASB is changed
        /// </summary>
        public event StatusCallbackHandler StatusCallback
        {
            // Subscriptions are combined under lock(this) so that concurrent add and remove calls
            // do not lose a handler. The native callbacks read these fields without taking the
            // lock.
            add { lock (this) m_StatusCallback += value; }
            remove { lock (this) m_StatusCallback -= value; }
        }

        /// <summary>
        /// Occur when printer ASB is changed, with the port name
        /// </summary>
        public event StatusCallbackHandlerEx StatusCallbackEx
        {
            add { lock (this) m_StatusCallbackEx += value; }
            remove { lock (this) m_StatusCallbackEx -= value; }
        }

        /// <summary>
        /// Occur when Ink ASB is changed
        /// </summary>
        public event InkStatusCallbackHandler InkStatusCallback
        {
            add { lock (this) m_InkStatusCallback += value; }
            remove { lock (this) m_InkStatusCallback -= value; }
        }

        /// <summary>
        /// Occur when Ink ASB is changed, with the port name
        /// </summary>
        public event InkStatusCallbackHandlerEx InkStatusCallbackEx
        {
            add { lock (this) m_InkStatusCallbackEx += value; }
            remove { lock (this) m_InkStatusCallbackEx -= value; }
        }

        /// <summary>
        /// CallBack for SCN/MICR asynchronous funcion.
        /// <para>This event will be thrown when SCN/MICR process is aborted or done.</para>
        /// </summary>
        public event SCNMICRStatusCallbackHandler SCNMICRStatusCallback
        {
            add { lock (this) m_SCNMICRStatusCallback += value; }
            remove { lock (this) m_SCNMICRStatusCallback -= value; }
        }

        /// <summary>
        /// CallBack for Start Endorsement asynchronous funcion.
        /// <para>This event will be thrown when Start Endorsement process is aborted or done.</para>
        /// </summary>
        public event StartEndorsementStatusCallbackHandler StartEndorsementStatusCallback
        {
            add { lock (this) m_StartEndorsementStatusCallback += value; }
            remove { lock (this) m_StartEndorsementStatusCallback -= value; }
        }

        /// <summary>
        /// Callback for End Endorsement asynchronous funcion.
        /// <para>This event will be thrown when End Endorsement process is aborted or done.</para>
        /// </summary>
        public event EndEndorsementStatusCallbackHandler EndEndorsementStatusCallback
        {
            add { lock (this) m_EndEndorsementStatusCallback += value; }
            remove { lock (this) m_EndEndorsementStatusCallback -= value; }
        }

        /// <summary>
        /// CallBack for MF Control done asynchronous funcion.
        /// <para>This event will be thrown when MF Control process is aborted or done.</para>
        /// </summary>
        public event MfDoneHandler MfDone
        {
            add { lock (this) m_MfDone += value; }
            remove { lock (this) m_MfDone -= value; }
        }

        #region Constructor & Destructor
        /// <summary>
        /// This constructor creates Bank Printer Object and do nothing internally.<br />
        /// You need to use OpenMonPrinter function to connect the printer.
        /// </summary>
        public MFDevice()
        {
            m_LastError = ErrorCode.SUCCESS;
            m_iHandle = 0;
        }

        /// <summary>
        /// This function is used instead of OpenMonPrinter function because this 
        /// internally executes it when a Bank Printer Object is created.
        /// </summary>
        /// <param name="type">Interface type used to connect to the printer.</param>
        /// <param name="name">Identification information used to specify the printer.</param>
        public MFDevice(OpenType type, string name)
        {
            // Open errors are not thrown from the constructor. Check IsValid or LastError after
            // construction.
            m_LastError = ErrorCode.SUCCESS;
            m_iHandle = 0;
            OpenMonPrinter(type, name);
        }

        /// <summary>
        /// This destructor will be called whether or not CloseMonPrinter function 
        /// has ever done.<br />
        /// If the printer is not disconnected from the computer, this executes 
        /// CloseMonPrinter function automatically.<br />
        /// This is for the case that any exception occurs in the user code.
        /// </summary>
        ~MFDevice()
        {
            // The finalizer runs on the finalizer thread. An exception escaping a finalizer
            // terminates the process in .NET, so any failure of the close is swallowed here.
            try
            {
                if (IsValid) CloseMonPrinter();
            }
            catch
            {   // Ignore any exception.
                ;
            }
        }
        #endregion

        /// <summary>
        /// Resets LastError to ErrorCode.SUCCESS
        /// </summary>
        public void ResetLastError()
        {
            m_LastError = ErrorCode.SUCCESS;
        }

        /// <summary>
        /// This function updates LastError if "error" is a real error.
        /// </summary>
        /// <param name="error"></param>
        /// <returns>Given ErrorCode</returns>
        private ErrorCode UpdateLastError(ErrorCode error)
        {
            // Only failures are recorded, so a later success never clears an earlier failure.
            // Example: a call returning ERR_PARAM followed by a successful call leaves LastError
            // at ERR_PARAM until ResetLastError. The code is returned unchanged so callers can end
            // with "return UpdateLastError(err);".
            if (error != ErrorCode.SUCCESS)
            {
                m_LastError = error;
            }

            return error;
        }

        /// <summary>
        /// Check if given integer is a valid number to be set in UInt16 variable.
        /// </summary>
        /// <param name="val"></param>
        /// <returns>TRUE:Invalid/FALSE:Valid</returns>
        private static bool InvalidUShort(int val)
        {
            // Valid range is 0 to 65535. For example 65535 passes, while 65536 and -1 fail.
            return ((val < 0) || (0xFFFF < val));
        }

        /// <summary>
        /// Check if given integer is a valid number to be set in UInt32 variable.
        /// </summary>
        /// <param name="val"></param>
        /// <returns>TRUE:Invalid/FALSE:Valid</returns>
        private static bool InvalidUInt(int val)
        {
            // Every non-negative int fits in a UInt32, so only the sign needs checking. Valid
            // range is 0 to 2147483647.
            return ((val < 0));
        }

        /// <summary>
        /// Check if given integer is a valid number to be set in UInt8 variable.
        /// </summary>
        /// <param name="val"></param>
        /// <returns>TRUE:Invalid/FALSE:Valid</returns>
        private static bool InvalidByte(int val)
        {
            // Valid range is 0 to 255.
            return ((val < 0) || (0xFF < val));
        }

        /// <summary>
        /// Re-encodes a TIFF bitmap with its own compression so that the bytes sent to the driver
        /// stay TIFF. It returns false when any of tags 256 to 259 is absent, when compression is
        /// anything but CCITT Group 4 or none, when no TIFF encoder is installed, or when Save
        /// throws. Callers then fall back to the bitmap's RawFormat.
        /// </summary>
        private bool EncodeTiff(Stream objStream, Bitmap objBitmap)
        {
            System.Drawing.Imaging.PropertyItem[] pis = objBitmap.PropertyItems;

            bool bWidth = false;
            bool bHeight = false;
            bool bBitDepth = false;
            bool bCompression = false;
            System.Drawing.Imaging.PropertyItem itemCompression = null;
            foreach (System.Drawing.Imaging.PropertyItem it in pis)
            {
                switch (it.Id)
                {
                    case 256:
                        bWidth = true;    // width
                        break;
                    case 257:
                        bHeight = true;    // height
                        break;
                    case 258:
                        bBitDepth = true;    // bits per sample
                        break;
                    case 259:
                        bCompression = true;    // compression
                        itemCompression = it;   // keep compression info
                        break;
                    default:
                        break;
                }
            }
            if (!bWidth || !bHeight || !bBitDepth || !bCompression || itemCompression == null)
            {   // no such information
                return false;
            }

            // Compression is one 16-bit value, so Len must be 2. Both byte orders are accepted
            // below: value 4 appears as {4, 0} in little-endian and {0, 4} in big-endian.
            if (itemCompression.Len != 2)
            {   // invalid information
                return false;
            }

            System.Drawing.Imaging.EncoderParameters eps = new System.Drawing.Imaging.EncoderParameters(1);
            // Under the TIFF standard, compression 4 is CCITT Group 4 and 1 is uncompressed. Any
            // other scheme is refused so that the caller's fallback runs.
            if ((itemCompression.Value[0] == 4 && itemCompression.Value[1] == 0) ||
                (itemCompression.Value[0] == 0 && itemCompression.Value[1] == 4))
            {   // this is MMR compressed file
                eps.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)System.Drawing.Imaging.EncoderValue.CompressionCCITT4);
            }
            else if ((itemCompression.Value[0] == 1 && itemCompression.Value[1] == 0) ||
                     (itemCompression.Value[0] == 0 && itemCompression.Value[1] == 1))
            {   // this is uncompressed file
                eps.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)System.Drawing.Imaging.EncoderValue.CompressionNone);
            }
            else
            {   // this is not supported
                return false;
            }

            System.Drawing.Imaging.ImageCodecInfo codec = null;
            // The first encoder whose MIME type is exactly "image/tiff" is taken. The comparison
            // is ordinal and case-sensitive.
            System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            foreach (System.Drawing.Imaging.ImageCodecInfo ici in encoders)
            {
                if (ici.MimeType.Equals("image/tiff"))
                {
                    codec = ici;
                    break;
                }
            }
            if (codec == null)
            {
                return false;
            }

            bool ret = false;
            // Any exception from Save is swallowed and reported as false.
            try
            {
                objBitmap.Save(objStream, codec, eps);
                ret = true;
            }
            catch { ;}

            return ret;
        }

        #region Properties
        /// <summary>
        /// Handle of connected printing device, 0 if unknown.
        /// </summary>
        internal int Handle
        {
            get
            {
                return m_iHandle;
            }
        }

        /// <summary>
        /// Value of last error happend internally.
        /// It's reset only by ResetLastError().
        /// </summary>
        public ErrorCode LastError
        {
            get
            {
                return m_LastError;
            }
        }

        /// <summary>
        /// TRUE if the printing device is connected.<br />
        /// FALSE if not.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A handle of 0 (never opened, closed, or a failed open) and a negative handle
                // both count as not connected.
                return m_iHandle > 0;
            }
        }

        /// <summary>
        /// ASB(Asynchronous status byte) is the printing device's status data.<br />
        /// This returns the status data which retrieved last time.<br />
        /// Printer polls the printing device repetitively and obtains the latest 
        /// status automatically.
        /// </summary>
        public ASB Status
        {
            get
            {
                // When the entry point is missing, the out value is never written, so ASB_OK is
                // returned while LastError records ERR_NOT_SUPPORT. Check LastError to tell this
                // case from a real OK status.
                int asb = (int)ASB.ASB_OK;

                ErrorCode err = ErrorCode.SUCCESS;
                try
                {
                    err = LibWrapper.BiGetStatus(m_iHandle, out asb);
                }
                catch (System.EntryPointNotFoundException)
                {
                    err = ErrorCode.ERR_NOT_SUPPORT;
                }
                UpdateLastError(err);

                return (ASB)(asb & ASBMASK);
            }
        }

        /// <summary>
        /// IASB(Ink ASB) is the ink cartridge's data transmitted from the printing device.<br />
        /// This returns the status data which retrieved last time.<br />
        /// Printer polls the printing device repetitively and obtains the latest status 
        /// automatically.
        /// </summary>
        public InkASB InkStatus
        {
            get
            {
                // When the entry point is missing, 0 is returned and LastError records
                // ERR_NOT_SUPPORT.
                Int16 i_asb = 0;

                ErrorCode err = ErrorCode.SUCCESS;
                try
                {
                    err = LibWrapper.BiGetInkStatus(m_iHandle, out i_asb);
                }
                catch (System.EntryPointNotFoundException)
                {
                    err = ErrorCode.ERR_NOT_SUPPORT;
                }
                UpdateLastError(err);

                return (InkASB)(i_asb & INKASBMASK);
            }
        }

        /// <summary>
        /// Offline code of the printing device.
        /// <para>Returns null if the code could not be obtained.</para>
        /// </summary>
        public Byte[] OfflineCode
        {
            get
            {
                ErrorCode err = ErrorCode.SUCCESS;
                // The driver fills a fixed 5-byte buffer. The array is returned only on success,
                // and null otherwise.
                Byte[] arr = new Byte[5];
                try
                {
                    err = LibWrapper.BiGetOfflineCode(m_iHandle, arr);
                }
                catch (System.EntryPointNotFoundException)
                {
                    err = ErrorCode.ERR_NOT_SUPPORT;
                }
                UpdateLastError(err);
                if (err != ErrorCode.SUCCESS)
                {
                    return null;
                }

                return arr;
            }
        }

        /// <summary>
        /// Specifies whether the length of image is auto adjusted.<para>
        /// default: AutoSize.ESC_NA_OFF</para>
        /// </summary>
        public AutoSize ESCNAutoSize
        {
            get
            {
                AutoSize val;
                // Property getters discard the ErrorCode, so a failure is visible only through
                // LastError. The value returned is then the default that the Get method starts
                // from.
                this.ESCNGetAutoSize(out val);
                return val;
            }
            set
            {
                this.ESCNSetAutoSize(value);
            }
        }

        /// <summary>
        /// Specifies the size of cut document in one-dot unit.<para>
        /// default: 2112</para>
        /// </summary>
        public int ESCNCutSize
        {
            get
            {
                int val;
                this.ESCNGetCutSize(out val);
                return val;
            }
            set
            {
                this.ESCNSetCutSize(value);
            }
        }

        /// <summary>
        /// Specifies the direction of image in an amount of rotation.
        /// default: Rotate.EPS_BI_SCN_ANGLE_0
        /// </summary>
        public Rotate ESCNRotate
        {
            get
            {
                Rotate val;
                this.ESCNGetRotate(out val);
                return val;
            }
            set
            {
                this.ESCNSetRotate(value);
            }
        }

        /// <summary>
        /// Specifies the size of the document in one-dot unit.<para>
        /// default : Massive 2112 x 1094</para>
        /// </summary>
        public Size ESCNDocumentSize
        {
            get
            {
                int width;
                int height;
                this.ESCNGetDocumentSize(out width, out height);
                return new Size(width, height);
            }
            set
            {
                this.ESCNSetDocumentSize(value.Width, value.Height);
            }
        }

        /// <summary>
        /// Specifies whether a skewed image is corrected.
        /// default: No correction
        /// </summary>
        public UInt16 ESCNDeSkew
        {
            get
            {
                UInt16 val = 0;
                this.ESCNGetDeSkew(out val);
                return val;
            }
            set
            {
                this.ESCNSetDeSkew(value);
            }
        }

        /// <summary>
        /// Remaining number of IQA images concurrently usable since last clear.
        /// </summary>
        public int ESCNRemainingImages
        {
            get
            {
                int val;
                ESCNGetRemainingImages(out val);
                return val;
            }
        }

        /// <summary>
        /// Transaction number TransactionNumber is an identifying value of a 
        /// batch print or an endorsement print.<para>
        /// default : 000000000-999999999</para>
        /// </summary>
        public int TransactionNumber
        {
            get
            {
                int val;
                this.GetTransactionNumber(out val);
                return val;
            }
            set
            {
                this.SetTransactionNumber(value);
            }
        }

        /// <summary>
        /// Set transaction number w/th increment.
        /// </summary>
        public int TransactionIncrement { set { this.SetTransactionNumberWithIncrement(this.TransactionNumber, value); } }

        /// <summary>
        /// Printing station
        /// </summary>
        public PrintingStation PrintStation
        {
            get
            {
                PrintingStation val;
                this.GetPrintStation(out val);
                return val;
            }
            set
            {
                this.SetPrintStation(value);
            }
        }

        /// <summary>
        /// Character size.
        /// </summary>
        public Size PrintSize
        {
            get
            {
                int width;
                int height;
                this.GetPrintSize(out width, out height);
                return new Size(width, height);
            }
            set
            {
                this.SetPrintSize(value.Width, value.Height);
            }
        }

        /// <summary>
        /// Origin of print area.
        /// </summary>
        public Point PrintPosition
        {
            get
            {
                int horizontal;
                int vertical;
                this.GetPrintPosition(out horizontal, out vertical);
                return new Point(horizontal, vertical);
            }
            set
            {
                this.SetPrintPosition(value.X, value.Y);
            }
        }

        /// <summary>
        /// Alignment of text.<para>
        /// default: Alignment.PRINT_NONE</para>
        /// </summary>
        public Alignment PrintAlignment
        {
            get
            {
                Alignment val;
                this.GetPrintAlignment(out val);
                return val;
            }
            set
            {
                this.SetPrintAlignment(value);
            }
        }

        #endregion

        #region Member Functions
        /// <summary>
        /// Open Port by specified condition. If keep it succeed, you can use other 
        /// functions until Close Port called.
        /// </summary>
        /// <param name="type">a port type</param>
        /// <param name="name">a port name</param>
        /// <returns>SUCCESS-if successful.<br />
        /// ERR_OPENED -if printer is already open.<br />
        /// ERR_OPETYPE -if parameter OpenType is unsupported value.<br />
        /// ERR_OPENIF -if it's failed to open the designated interface.<br />
        /// ERR_BUSY -if the connection is busy.<br />
        /// ERR_GETBIDATA -if it's failed to obtain the recognition data.<br />
        /// ERR_NOT_SUPPORT -if Driver/Printer doesn't support this command.
        /// </returns>
        public ErrorCode OpenMonPrinter(OpenType type, string name)
        {
            // A second open is refused and the existing handle is left untouched.
            if (IsValid)
            {
                return UpdateLastError(ErrorCode.ERR_OPENED);
            }

            int iHandle = 0;
            try
            {
                iHandle = LibWrapper.BiOpenMonPrinter((int)type, name);
                // A negative return is an error code, not a handle. It becomes LastError, and the
                // handle stays 0 so IsValid stays false.
                if (iHandle < 0)
                {
                    m_LastError = (ErrorCode)iHandle;
                    m_iHandle = 0;
                }
                else
                {
                    m_LastError = ErrorCode.SUCCESS;
                    m_iHandle = iHandle;
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                // The handle is still 0 here, because IsValid was false on entry.
                m_LastError = ErrorCode.ERR_NOT_SUPPORT;
            }

            // LastError is assigned directly in this method, so a successful open resets it to
            // SUCCESS, unlike methods that go through UpdateLastError.
            return m_LastError;
        }

        /// <summary>
        /// Close Port, if opening port.
        /// </summary>
        /// <returns>SUCCESS-if successful.<br />
        /// ERR_PORTNOTOPEN -if printer port had not opened yet.<br />
        /// ERR_NOT_SUPPORT -if Driver/Printer doesn't support this command.
        /// </returns>
        public ErrorCode CloseMonPrinter()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiCloseMonPrinter(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            // References are dropped and the handle is zeroed even when the driver's close fails.
            // The object counts as closed either way, and the finalizer will not close it again.
            this.m_Micr = null;
            this.m_MfScanFront = null;
            this.m_MfScanBack = null;
            this.m_Base = null;
            this.m_Print = null;

            m_iHandle = 0;

            return UpdateLastError(err);
        }

        /// <summary>
        /// Register a callback function for SCN/MICR result. 
        /// <para>The property <see cref="MFDevice.SCNMICRStatusCallback"/> is used to define callback.</para>
        /// </summary>
        /// <returns></returns>
        public ErrorCode SCNMICRSetStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // The delegate is created once and reused. On a later call, the existing
                // registration is cancelled first (that result is ignored) and the same delegate
                // is registered again, so repeated calls do not stack registrations.
                if (myScanMicrCallback == null)
                {
                    myScanMicrCallback = new LibWrapper.StatusCallback(scanMicrUpdate);
                }
                else
                {
                    LibWrapper.BiSCNMICRCancelStatusBack(m_iHandle);
                }

                err = LibWrapper.BiSCNMICRSetStatusBackFunction(m_iHandle, myScanMicrCallback);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Register a callback function for issueing endorsement result. 
        /// <para>The property <see cref="MFDevice.StartEndorsementStatusCallback"/> 
        /// is used to define callback.</para>
        /// </summary>
        /// <returns></returns>
        public ErrorCode StartEndorsementSetStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // Same create-once, cancel-then-register pattern as SCNMICRSetStatusBack.
                if (myStartEndorsementCallback == null)
                {
                    myStartEndorsementCallback = new LibWrapper.StartEndorsementCallback(this.StartEndorsementUpdate);
                }
                else
                {
                    LibWrapper.BiStartEndorsementCancelStatusBack(m_iHandle);
                }

                err = LibWrapper.BiStartEndorsementSetStatusBackFunction(m_iHandle, myStartEndorsementCallback);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Register a callback function for issueing collection endorsement result. 
        /// <para>The property <see cref="MFDevice.EndEndorsementStatusCallback"/> 
        /// is used to define callback.</para>
        /// </summary>
        /// <returns></returns>
        public ErrorCode EndEndorsementSetStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // Same create-once, cancel-then-register pattern as SCNMICRSetStatusBack.
                if (myEndEndorsementCallback == null)
                {
                    myEndEndorsementCallback = new LibWrapper.EndEndorsementCallback(EndEndorsementUpdate);
                }
                else
                {
                    LibWrapper.BiEndEndorsementCancelStatusBack(m_iHandle);
                }

                err = LibWrapper.BiEndEndorsementSetStatusBackFunction(m_iHandle, myEndEndorsementCallback);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Cancels the callback function for SCN/MICR result registered with 
        /// <see cref="MFDevice.SCNMICRSetStatusBack"/>
        /// </summary>
        /// <returns></returns>
        public ErrorCode SCNMICRCancelStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // The delegate field is kept after cancelling. A later SCNMICRSetStatusBack
                // therefore takes its re-registration branch and cancels once more before
                // registering.
                err = LibWrapper.BiSCNMICRCancelStatusBack(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Cancels the callback function for issue endorsement result registered with 
        /// <see cref="MFDevice.StartEndorsementSetStatusBack"/>
        /// </summary>
        /// <returns></returns>
        public ErrorCode StartEndorsementCancelStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiStartEndorsementCancelStatusBack(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Cancels the callback function for collection endorsement result registered with 
        /// <see cref="MFDevice.EndEndorsementSetStatusBack"/>
        /// </summary>
        /// <returns></returns>
        public ErrorCode EndEndorsementCancelStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiEndEndorsementCancelStatusBack(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Native completion callback for SCN/MICR. The raw 16-bit codes are cast to MainStatus and
        /// ErrorCode without range checks, so values outside those enums reach handlers unchanged.
        /// </summary>
        private int scanMicrUpdate(int transactionNumber, Int16 mainStatus, Int16 subStatus, string portName)
        {
            if (this.m_SCNMICRStatusCallback != null)
            {
                this.m_SCNMICRStatusCallback(transactionNumber,
                       (MainStatus)mainStatus,
                       (ErrorCode)subStatus,
                       portName);
            }
            // The driver expects a BOOL result, and 1 is TRUE.
            return 1; // return TRUE = 1
        }

        private int StartEndorsementUpdate(int TransactionNumber, string portName)
        {
            if (this.m_StartEndorsementStatusCallback != null)
            {
                // Trailing '\0' characters in the marshalled port name are removed before handlers
                // see it.
                this.m_StartEndorsementStatusCallback(TransactionNumber, portName.TrimEnd('\0'));
            }
            return 1; // return TRUE = 1
        }

        private int EndEndorsementUpdate(int TransactionNumber, string portName)
        {
            if (this.m_EndEndorsementStatusCallback != null)
            {
                this.m_EndEndorsementStatusCallback(TransactionNumber, portName.TrimEnd('\0'));
            }
            return 1; // return TRUE = 1
        }
        /// <summary>
        /// Causes notification to be made of a change in the printer status.
        /// </summary>
        /// <returns></returns>
        public ErrorCode SetStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // Same create-once, cancel-then-register pattern as SCNMICRSetStatusBack.
                if (myCallback == null)
                    myCallback = new LibWrapper.Callback(asbUpdate);
                else
                    LibWrapper.BiCancelStatusBack(m_iHandle);
                err = LibWrapper.BiSetStatusBackFunctionEx(m_iHandle, myCallback);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Causes notification to be made of a change in the ink module status.
        /// </summary>
        /// <returns></returns>
        public ErrorCode SetInkStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // Same create-once, cancel-then-register pattern as SCNMICRSetStatusBack.
                if (myInkCallback == null)
                    myInkCallback = new LibWrapper.InkCallback(inkUpdate);
                else
                    LibWrapper.BiCancelInkStatusBack(m_iHandle);
                err = LibWrapper.BiSetInkStatusBackFunctionEx(m_iHandle, myInkCallback);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Cancels the notification of a change in the printer status
        /// <seealso cref="com.mivolix.bank.driver.MFDevice.SetStatusBack"/>
        /// </summary>
        /// <returns></returns>
        public ErrorCode CancelStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiCancelStatusBack(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Cancels the notification of a change in the ink module status
        /// </summary>
        /// <returns></returns>
        public ErrorCode CancelInkStatusBack()
        {
            ErrorCode err = ErrorCode.SUCCESS;
            try
            {
                err = LibWrapper.BiCancelInkStatusBack(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This method is a call back to handle the ASB.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="portName"></param>
        private int asbUpdate(int status, string portName)
        {
            // The status is masked before either handler sees it, so StatusCallback and
            // StatusCallbackEx receive the same value the Status property would return.
            status &= ASBMASK;
            if (this.m_StatusCallback != null)
            {
                this.m_StatusCallback((com.mivolix.bank.driver.ASB)status);
            }

            if (this.m_StatusCallbackEx != null)
            {
                this.m_StatusCallbackEx((com.mivolix.bank.driver.ASB)status, portName.TrimEnd('\0'));
            }

            return 1;   // return TRUE = 1
        }

        /// <summary>
        /// This method is a call back to handle the IASB.
        /// </summary>
        /// <param name="status"></param>
        /// <param name="portName"></param>
        private Int16 inkUpdate(Int16 status, string portName)
        {
            // Masked with INKASBMASK before either handler sees it, matching the InkStatus
            // property.
            status &= INKASBMASK;
            if (this.m_InkStatusCallback != null)
            {
                this.m_InkStatusCallback((com.mivolix.bank.driver.InkASB)status);
            }

            if (this.m_InkStatusCallbackEx != null)
            {
                this.m_InkStatusCallbackEx((com.mivolix.bank.driver.InkASB)status, portName.TrimEnd('\0'));
            }

            return 1;   // return TRUE = 1
        }

        /// <summary>
        /// This function clears the printer error.
        /// </summary>
        /// <returns></returns>
        public ErrorCode CancelError()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiCancelError(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            return UpdateLastError(err);
        }

        /// <summary>
        /// This function resets the counter value to 0 (zero) which is recorded 
        /// by the internal counter of the printing device.
        /// </summary>
        /// <param name="counter"></param>
        /// <returns></returns>
        public ErrorCode ResetCounter(CounterIndex counter)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // The enum is narrowed to a byte. The byte overload below passes any raw counter
                // number unchecked.
                err = LibWrapper.BiResetCounter(m_iHandle, (byte)counter);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function resets the counter value to 0 (zero) which is recorded
        /// by the internal counter of the printing device.
        /// </summary>
        /// <param name="counter"></param>
        /// <returns></returns>
        public ErrorCode ResetCounter(byte counter)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiResetCounter(m_iHandle, (byte)counter);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            return UpdateLastError(err);
        }

        /// <summary>
        /// This function resets the printing device.<br />
        /// All of the data stored in the printing device are initialized to 
        /// the default state of the printing device.
        /// </summary>
        /// <returns></returns>
        public ErrorCode ResetPrinter()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiResetPrinter(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            
            return UpdateLastError(err);
        }

        /// <summary>
        /// This function deletes the specified cropping area.<para>
        /// Can not delete the cropping area which used as ink area, MICR area 
        /// or barcode.</para>
        /// </summary>
        /// <param name="areaNo">The number identifying the cropping area.</param>
        /// <returns></returns>
        public ErrorCode SCNDeleteCroppingArea(byte areaNo)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNDeleteCroppingArea(m_iHandle, areaNo);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function cancels the asynchronous scanning, MICR features, 
        /// or export the completion of the object document.
        /// </summary>
        /// <param name="ejectType"></param>
        /// <returns></returns>
        public ErrorCode SCNMICRCancelFunction(MfEjectType ejectType)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNMICRCancelFunction(m_iHandle, (UInt16)ejectType);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function starts processing of the image scanning and MICR recognition 
        /// function.
        /// </summary>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public ErrorCode SCNMICRFunction(FunctionType functionType)
        {
            // With a null mf only the EXEC, CONTINUE, RETRANS and CLEAR kinds can succeed. SET and
            // GET kinds return ERR_PARAM.
            return SCNMICRFunction(null, functionType);
        }

        /// <summary>
        /// This function start processing of the image scanning and MICR recognition 
        /// function.
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public unsafe ErrorCode SCNMICRFunction(MF mf, FunctionType functionType)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                switch (functionType)
                {
                    case FunctionType.MF_EXEC:
                    case FunctionType.MF_CONTINUE:
                    case FunctionType.MF_MICR_RETRANS:
                    case FunctionType.MF_SCAN_FRONT_RETRANS:
                    case FunctionType.MF_SCAN_BACK_RETRANS:
                        // Execute the function specified by first parameter.
                        // Function must be set before calling this procedure.
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        // The completion thread starts only after the driver accepts the request,
                        // so a refused request never raises MfDone.
                        if (err != ErrorCode.SUCCESS) break;

                        // ScanWait waits on the NotifyEvent of the base parameter object. It
                        // returns at once when MF_SET_BASE_PARAM has not been sent, and then
                        // MfDone is never raised for this run. The thread uses the default
                        // foreground setting, so a pending wait keeps the process alive until the
                        // event is signalled.
                        Thread thd = new Thread(new ThreadStart(ScanWait));
                        thd.Start();
                        break;
                    case FunctionType.MF_SET_BASE_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        // The reference is stored before the driver call so ScanWait can refresh
                        // this object when a later MF_EXEC run completes. An MF of the wrong
                        // subtype makes this cast throw InvalidCastException, which the catch
                        // below does not handle.
                        this.m_Base = (MFBase)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_MICR_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        this.m_Micr = (MFMicr)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_SCAN_FRONT_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        this.m_MfScanFront = (MFScan)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_SCAN_BACK_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        this.m_MfScanBack = (MFScan)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_PRINT_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        this.m_Print = (MFPrint)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_PROCESS_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        this.m_Process = (MFProcess)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_IQA_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        // Unlike the other SET cases, an argument that is not an MFIqa is neither
                        // stored nor sent, and err stays SUCCESS.
                        if (mf is MFIqa)
                        {
                            this.m_Iqa = (MFIqa)mf;
                            err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        }
                        break;
                    case FunctionType.MF_SET_BARCODE_FRONT_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        this.m_BarcodeFront = (MFBarcode)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_BARCODE_BACK_PARAM:
                        if (mf == null)
                        {
                            err = ErrorCode.ERR_PARAM;
                            break;
                        }
                        this.m_BarcodeBack = (MFBarcode)mf;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                        break;
                    // Dropping the base parameter also drops every other stored reference. A later
                    // MF_EXEC then has no NotifyEvent to wait on, and its ScanWait ends at once.
                    case FunctionType.MF_CLEAR_BASE_PARAM:
                        this.m_Base = null;
                        this.m_Micr = null;
                        this.m_MfScanFront = null;
                        this.m_MfScanBack = null;
                        this.m_Print = null;
                        this.m_Process = null;
                        this.m_Iqa = null;
                        this.m_BarcodeFront = null;
                        this.m_BarcodeBack = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_MICR_PARAM:
                        this.m_Micr = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_SCAN_FRONT_PARAM:
                        this.m_MfScanFront = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_SCAN_BACK_PARAM:
                        this.m_MfScanBack = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_PRINT_PARAM:
                        this.m_Print = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_PROCESS_PARAM:
                        this.m_Process = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_IQA_PARAM:
                        this.m_Iqa = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_BARCODE_FRONT_PARAM:
                        this.m_BarcodeFront = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_CLEAR_BARCODE_BACK_PARAM:
                        this.m_BarcodeBack = null;
                        err = LibWrapper.BiSCNMICRFunction(m_iHandle, (IntPtr)null, (UInt16)functionType);
                        break;
                    case FunctionType.MF_GET_BASE_DEFAULT:
                    case FunctionType.MF_GET_MICR_DEFAULT:
                    case FunctionType.MF_GET_SCAN_DEFAULT:
                    case FunctionType.MF_GET_SCAN_BACK_DEFAULT:
                    case FunctionType.MF_GET_PRINT_DEFAULT:
                    case FunctionType.MF_GET_PROCESS_DEFAULT:
                    case FunctionType.MF_GET_IQA_DEFAULT:
                    case FunctionType.MF_GET_BARCODE_DEFAULT:
                    case FunctionType.MF_GET_BARCODE_BACK_DEFAULT:
                        {
                            if (mf == null)
                            {
                                err = ErrorCode.ERR_PARAM;
                                break;
                            }
                            // Update and CreatePtrToStruct run whether or not the driver call
                            // succeeded.
                            err = LibWrapper.BiSCNMICRFunction(m_iHandle, mf.StructPointer, (UInt16)functionType);
                            mf.Update();
                            mf.CreatePtrToStruct();
                        }
                        break;
                    default:
                        err = ErrorCode.ERR_PARAM;
                        break;
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Wait event for SCNMICR performed within other thread
        /// </summary>
        internal void ScanWait()
        {
            // Each parameter is read once: the caller may close or clear them meanwhile.
            MFBase mfBase = this.m_Base;
            if (mfBase == null)
                return;
            // This wait has no timeout. If the event is never signalled, this thread never ends.
            // The Update calls and MfDone below run on this worker thread, not on the thread that
            // called SCNMICRFunction.
            WaitForSingleObject(mfBase.NotifyEvent, INFINITE);
            // Each field is read again after the wait. A parameter cleared by an MF_CLEAR_* call
            // or by CloseMonPrinter during the run is skipped instead of dereferenced.
            this.m_Base?.Update();
            this.m_Micr?.Update();
            this.m_MfScanFront?.Update();
            this.m_MfScanBack?.Update();
            this.m_Print?.Update();
            this.m_Iqa?.Update();
            this.m_BarcodeFront?.Update();
            this.m_BarcodeBack?.Update();
            // MfDone is raised once per completed run, after every parameter object still
            // registered has been refreshed, so handlers can read results from them directly.
            if (this.m_MfDone != null)
                this.m_MfDone();
        }

        /// <summary>
        /// Start the image scanning and MICR recoginition after print.
        /// </summary>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public ErrorCode SCNMICRFunctionPostPrint(FunctionType functionType)
        {
            return SCNMICRFunctionPostPrint(null, functionType);
        }


        /// <summary>
        /// Start the image scanning and MICR recoginition after print.
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public ErrorCode SCNMICRFunctionPostPrint(MF mf, FunctionType functionType)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                switch (functionType)
                {
                    case FunctionType.MF_EXEC:
                    case FunctionType.MF_CLEAR_BASE_PARAM:
                    case FunctionType.MF_CLEAR_MICR_PARAM:
                    case FunctionType.MF_CLEAR_SCAN_FRONT_PARAM:
                    case FunctionType.MF_CLEAR_SCAN_BACK_PARAM:
                    case FunctionType.MF_CLEAR_PRINT_PARAM:
                    case FunctionType.MF_CLEAR_PROCESS_PARAM:
                    case FunctionType.MF_CLEAR_IQA_PARAM:
                    case FunctionType.MF_CLEAR_BARCODE_FRONT_PARAM:
                    case FunctionType.MF_CLEAR_BARCODE_BACK_PARAM:
                        // Unlike SCNMICRFunction, this path starts no ScanWait thread and stores
                        // no parameter references. MfDone is not raised for it, and stored
                        // parameters are not refreshed by it.
                        err = LibWrapper.BiSCNMICRFunctionPostPrint(m_iHandle, IntPtr.Zero, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_BASE_PARAM:
                    case FunctionType.MF_SET_MICR_PARAM:
                    case FunctionType.MF_SET_SCAN_FRONT_PARAM:
                    case FunctionType.MF_SET_SCAN_BACK_PARAM:
                    case FunctionType.MF_SET_PRINT_PARAM:
                    case FunctionType.MF_SET_PROCESS_PARAM:
                    case FunctionType.MF_SET_IQA_PARAM:
                    case FunctionType.MF_SET_BARCODE_FRONT_PARAM:
                    case FunctionType.MF_SET_BARCODE_BACK_PARAM:
                    case FunctionType.MF_GET_BASE_DEFAULT:
                    case FunctionType.MF_GET_MICR_DEFAULT:
                    case FunctionType.MF_GET_SCAN_DEFAULT:
                    case FunctionType.MF_GET_SCAN_BACK_DEFAULT:
                    case FunctionType.MF_GET_PRINT_DEFAULT:
                    case FunctionType.MF_GET_PROCESS_DEFAULT:
                    case FunctionType.MF_GET_IQA_DEFAULT:
                    case FunctionType.MF_GET_BARCODE_DEFAULT:
                    case FunctionType.MF_GET_BARCODE_BACK_DEFAULT:
                        {
                            if (mf == null)
                            {
                                err = ErrorCode.ERR_PARAM;
                                break;
                            }
                            // Update reads the object back even when the driver call failed.
                            err = LibWrapper.BiSCNMICRFunctionPostPrint(m_iHandle, mf.StructPointer, (UInt16)functionType);
                            mf.Update();
                        }
                        break;
                    default:
                        err = ErrorCode.ERR_PARAM;
                        break;
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Start the image scanning and MICR recoginition continuously.
        /// </summary>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public ErrorCode SCNMICRFunctionContinuously(FunctionType functionType) 
        {
            return SCNMICRFunctionContinuously(null, functionType);
        }


        /// <summary>
        /// Start the image scanning and MICR recoginition continuously.
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public ErrorCode SCNMICRFunctionContinuously(MF mf, FunctionType functionType) 
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                switch (functionType)
                {
                    case FunctionType.MF_EXEC:
                    case FunctionType.MF_CLEAR_BASE_PARAM:
                    case FunctionType.MF_CLEAR_MICR_PARAM:
                    case FunctionType.MF_CLEAR_SCAN_FRONT_PARAM:
                    case FunctionType.MF_CLEAR_SCAN_BACK_PARAM:
                    case FunctionType.MF_CLEAR_PRINT_PARAM:
                    case FunctionType.MF_CLEAR_PROCESS_PARAM:
                    case FunctionType.MF_CLEAR_IQA_PARAM:
                    case FunctionType.MF_CLEAR_BARCODE_FRONT_PARAM:
                    case FunctionType.MF_CLEAR_BARCODE_BACK_PARAM:
                        // As in SCNMICRFunctionPostPrint, no completion thread is started and no
                        // references are stored.
                        err = LibWrapper.BiSCNMICRFunctionContinuously(m_iHandle, IntPtr.Zero, (UInt16)functionType);
                        break;
                    case FunctionType.MF_SET_BASE_PARAM:
                    case FunctionType.MF_SET_MICR_PARAM:
                    case FunctionType.MF_SET_SCAN_FRONT_PARAM:
                    case FunctionType.MF_SET_SCAN_BACK_PARAM:
                    case FunctionType.MF_SET_PRINT_PARAM:
                    case FunctionType.MF_SET_PROCESS_PARAM:
                    case FunctionType.MF_SET_IQA_PARAM:
                    case FunctionType.MF_SET_BARCODE_FRONT_PARAM:
                    case FunctionType.MF_SET_BARCODE_BACK_PARAM:
                    case FunctionType.MF_GET_BASE_DEFAULT:
                    case FunctionType.MF_GET_MICR_DEFAULT:
                    case FunctionType.MF_GET_SCAN_DEFAULT:
                    case FunctionType.MF_GET_SCAN_BACK_DEFAULT:
                    case FunctionType.MF_GET_PRINT_DEFAULT:
                    case FunctionType.MF_GET_PROCESS_DEFAULT:
                    case FunctionType.MF_GET_IQA_DEFAULT:
                    case FunctionType.MF_GET_BARCODE_DEFAULT:
                    case FunctionType.MF_GET_BARCODE_BACK_DEFAULT:
                        {
                            if (mf == null)
                            {
                                err = ErrorCode.ERR_PARAM;
                                break;
                            }
                            // Update reads the object back even when the driver call failed.
                            err = LibWrapper.BiSCNMICRFunctionContinuously(m_iHandle, mf.StructPointer, (UInt16)functionType);
                            mf.Update();
                        }
                        break;
                    default:
                        err = ErrorCode.ERR_PARAM;
                        break;
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function waits for the validation paper to be inserted.
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public ErrorCode InsertValidation(int timeout)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // timeout must be 0 or greater. Negative values are refused before reaching the
            // driver.
            if (InvalidUInt(timeout))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiInsertValidation(m_iHandle, timeout);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function prints data inserted into buffer by BiBufferedPrint.
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public ErrorCode BufferedPrint(PrintBuffer function)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiBufferedPrint(m_iHandle, (int)function);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function prints a barcode at the current printing position.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="symbol"></param>
        /// <param name="textPosition"></param>
        /// <returns></returns>
        public ErrorCode PrintBarCode(string data, Symbol symbol, TextPosition textPosition)
        {
            // Each char is narrowed to its low 8 bits: 'A' (0x41) stays 0x41, U+00E9 becomes 0xE9,
            // and U+20AC becomes 0xAC. A null string throws NullReferenceException before any
            // driver call.
            byte[] d = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                d[i] = (byte)data[i];
            }
            return PrintBarCode(d, symbol, textPosition);
        }

        /// <summary>
        /// see <see cref="MFDevice.PrintBarCode(String, Symbol, TextPosition)"/>
        /// </summary>
        /// <param name="data"></param>
        /// <param name="symbol"></param>
        /// <param name="textPosition"></param>
        /// <returns></returns>
        public ErrorCode PrintBarCode(byte[] data, Symbol symbol, TextPosition textPosition)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            
            try
            {
                // The length passed is the array length, and no terminator is appended.
                err = LibWrapper.BiPrintBarCode(m_iHandle, data, data.Length, (int)symbol, (int)textPosition);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function prints an image file at the current printing position.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public ErrorCode PrintImage(string filename)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiPrintImage(m_iHandle, filename);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function puts the specified image on the document which the endorsement 
        /// is to be printed.
        /// </summary>
        /// <param name="objImage"></param>
        /// <returns></returns>
        public ErrorCode PrintMemoryImage(Bitmap objImage)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            // A null image returns ERR_PARAM without changing LastError.
            if (objImage == null)
            {
                return ErrorCode.ERR_PARAM;
            }
            MemoryStream ms = new MemoryStream();
            // The TIFF re-encode is tried first. If it is refused, the bitmap is written in its
            // original encoded format into the same stream.
            if (!EncodeTiff(ms, objImage))
            {   // encoder failed to encode Tiff
                objImage.Save(ms, objImage.RawFormat);
            }

            try
            {
                err = LibWrapper.BiPrintMemoryImage(m_iHandle, ms.ToArray(), (UInt32)ms.Length);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function puts the specified text string on the document 
        /// which the endorsement is to be printed.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="decorate"></param>
        /// <returns></returns>
        public unsafe ErrorCode PrintText(string text, MFDecorate decorate)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            
            try
            {
                if (decorate == null)
                {
                    // A null decorate is passed to the driver as a null pointer.
                    err = LibWrapper.BiPrintTextAtDotNet(m_iHandle, text, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiPrintTextAtDotNet(m_iHandle, text, decorate.StructPointer);
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function waits for the validation paper to be removed.
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public ErrorCode RemoveValidation(int timeout)
        {
            
            ErrorCode err = ErrorCode.SUCCESS;

            if (InvalidUInt(timeout))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiRemoveValidation(m_iHandle, timeout);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function updates the text endorsement string.
        /// </summary>
        /// <param name="strings"></param>
        /// <param name="attributes"></param>
        /// <param name="fonts"></param>
        /// <param name="fontSizes"></param>
        /// <returns></returns>
        public ErrorCode UpdateEndorseText(string[] strings, int[] attributes, FontType[] fonts, FontScale[] fontSizes)
        {
            MFPrint mfPrint = new MFPrint();

            for (int i = 0; i < 3 && i < strings.Length; i++)
            {
                mfPrint.String[(EndorsementLine)i] = strings[i];
            }

            for (int i = 0; i < 3 && i < attributes.Length; i++)
            {
                mfPrint.Attribute[(EndorsementLine)i] = attributes[i];
            }

            for (int i = 0; i < 3 && i < fonts.Length; i++)
            {
                mfPrint.Font[(EndorsementLine)i] = fonts[i];
            }

            for (int i = 0; i < 3 && i < fontSizes.Length; i++)
            {
                mfPrint.FontSize[(EndorsementLine)i] = fontSizes[i];
            }

            return UpdateEndorseText(mfPrint);
        }

        /// <summary>
        /// This function updates the text endorsement string.
        /// </summary>
        /// <param name="mfPrint"></param>
        /// <returns></returns>
        public ErrorCode UpdateEndorseText(MFPrint mfPrint)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // The individual struct fields are passed, not a pointer to the whole MFPrint
                // structure.
                err = LibWrapper.BiUpdateEndorseText(m_iHandle,
                                                     mfPrint.m_Struct.lpString,
                                                     mfPrint.m_Struct.dwAttribute,
                                                     mfPrint.m_Struct.wFont,
                                                     mfPrint.m_Struct.wFontSize);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function prints MICR string and executes image scanning to the cut-sheet paper inserted.
        /// </summary>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public ErrorCode PrintCutSheet(FunctionType functionType)
        {
            return PrintCutSheet(null, functionType);
        }

        /// <summary>
        /// This function prints MICR string and executes image scanning to the cut-sheet inserted.
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="functionType"></param>
        /// <returns></returns>
        public ErrorCode PrintCutSheet(MF mf, FunctionType functionType)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                switch(functionType)
                {
                    case FunctionType.MF_EXEC:
                    case FunctionType.MF_CLEAR_BASE_PARAM:
                    case FunctionType.MF_CLEAR_SCAN_FRONT_PARAM:
                    case FunctionType.MF_CLEAR_SCAN_BACK_PARAM:
                        {
                            // Only the base and scan kinds are accepted here. Any other
                            // FunctionType, including the MICR, print and barcode kinds, returns
                            // ERR_PARAM.
                            err = LibWrapper.BiPrintCutSheet(m_iHandle, IntPtr.Zero, (UInt16)functionType);
                        }
                        break;
                    case FunctionType.MF_SET_BASE_PARAM:
                    case FunctionType.MF_SET_SCAN_FRONT_PARAM:
                    case FunctionType.MF_SET_SCAN_BACK_PARAM:
                    case FunctionType.MF_GET_BASE_DEFAULT:
                    case FunctionType.MF_GET_SCAN_DEFAULT:
                    case FunctionType.MF_GET_SCAN_BACK_DEFAULT:
                        {
                            if (mf == null)
                            {
                                err = ErrorCode.ERR_PARAM;
                                break;
                            }
                            // Update reads the object back even when the driver call failed.
                            err = LibWrapper.BiPrintCutSheet(m_iHandle, mf.StructPointer, (UInt16)functionType);
                            mf.Update();
                        }
                        break;
                    default:
                        err = ErrorCode.ERR_PARAM;
                        break;
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function prints two images and their gray values as keys.
        /// This function is used when bAddKeyCodes in the decorate structure specified by BiPrintText is 3
        /// </summary>
        /// <param name="bKeyCode1"></param>
        /// <param name="bKeyCode2"></param>
        /// <returns></returns>
        public ErrorCode PrintMultipleToneImage(byte bKeyCode1, byte bKeyCode2)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            if (InvalidUInt(bKeyCode1))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUInt(bKeyCode2))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiPrintMultipleToneImage(m_iHandle, bKeyCode1, bKeyCode2);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// TemplatePrint : Template Process and print using the data already created in the printer.<br />
        /// After print process is done, data will be cleared.
        /// </summary>
        /// <param name="templateprintmode"></param>
        /// <returns></returns>
        public ErrorCode TemplatePrint(TemplatePrintMode templateprintmode)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            try
            {
                err = LibWrapper.BiTemplatePrint(m_iHandle, (int)templateprintmode);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            
            return UpdateLastError(err);
        }

        /// <summary>
        /// ClearTemplatePrintData : Clear all template data resisted with transaction number.
        /// </summary>
        /// <param name="transactionNumber"></param>
        /// <returns></returns>
        public ErrorCode ClearTemplatePrintData(UInt32 transactionNumber)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            try
            {
                err = LibWrapper.BiClearTemplatePrintData(m_iHandle, transactionNumber);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            
            return UpdateLastError(err);
        }

        /// <summary>
        /// This function puts an image during the scanning process by the SCN/MICR function.
        /// </summary>
        /// <param name="transactionNumber"></param>
        /// <param name="objImage"></param>
        /// <returns></returns>
        public ErrorCode SCNPrintMemoryImage(UInt32 transactionNumber, Bitmap objImage)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            if (objImage == null)
            {
                return ErrorCode.ERR_PARAM;
            }
            MemoryStream ms = new MemoryStream();
            if (!EncodeTiff(ms, objImage))
            {   // encoder failed to encode Tiff
                objImage.Save(ms, objImage.RawFormat);
            }

            try
            {
                // Same TIFF-first encoding as PrintMemoryImage. A null image returns ERR_PARAM
                // without changing LastError.
                err = LibWrapper.BiSCNPrintMemoryImage(m_iHandle, transactionNumber, ms.ToArray(), (UInt32)ms.Length);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function prints the specified text string on the scanned image during the scan process by the SCN/MICR function.
        /// </summary>
        /// <param name="transactionNumber"></param>
        /// <param name="text"></param>
        /// <param name="decorate"></param>
        /// <returns></returns>
        public unsafe ErrorCode SCNPrintText(UInt32 transactionNumber, string text, MFDecorate decorate)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                if (decorate == null)
                {
                    err = LibWrapper.BiSCNPrintText(m_iHandle, transactionNumber, text, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiSCNPrintText(m_iHandle, transactionNumber, text, decorate.StructPointer);
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function executes the barcode recognition process for an image file. 
        /// </summary>
        /// <param name="szFileName"></param>
        /// <param name="mfBarcode"></param>
        /// <returns></returns>
        public unsafe ErrorCode DecodeBarcode(string szFileName, MFBarcode mfBarcode)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                if (mfBarcode == null)
                {
                    err = LibWrapper.BiDecodeBarcode(m_iHandle, szFileName, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiDecodeBarcode(m_iHandle, szFileName, mfBarcode.StructPointer);
                    mfBarcode.Update();
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function executes the barcode recognition process for a scanned image.
        /// The value data from the BiGetBarcodeData or BiDecodeBarcode are returned.
        /// </summary>
        /// <param name="objBitmap"></param>
        /// <param name="mfBarcode"></param>
        /// <returns></returns>
        public unsafe ErrorCode DecodeBarcodeMemory(Bitmap objBitmap, MFBarcode mfBarcode)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            if (objBitmap == null)
            {
                return ErrorCode.ERR_PARAM;
            }
            MemoryStream ms = new MemoryStream();
            // Same TIFF-first encoding as PrintMemoryImage. A null bitmap returns ERR_PARAM
            // without changing LastError.
            if (!EncodeTiff(ms, objBitmap))
            {   // encoder failed to encode Tiff
                objBitmap.Save(ms, objBitmap.RawFormat);
            }

            try
            {
                if (mfBarcode == null)
                {
                    err = LibWrapper.BiDecodeBarcodeMemory(m_iHandle, ms.ToArray(), (UInt32)ms.Length, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiDecodeBarcodeMemory(m_iHandle, ms.ToArray(), (UInt32)ms.Length, mfBarcode.StructPointer);
                    mfBarcode.Update();
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains barcode information which is done by the 
        /// start function from BiDecodeBarcodeMemory.
        /// </summary>
        /// <param name="dwTransactionNumber"></param>
        /// <param name="mfBarcode"></param>
        /// <returns></returns>
        public unsafe ErrorCode GetBarcodeData(int dwTransactionNumber, MFBarcode mfBarcode)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                if (mfBarcode == null)
                {
                    // The int is reinterpreted as UInt32, so -1 becomes 4294967295.
                    err = LibWrapper.BiGetBarcodeData(m_iHandle, (UInt32)dwTransactionNumber, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiGetBarcodeData(m_iHandle, (UInt32)dwTransactionNumber, mfBarcode.StructPointer);
                    mfBarcode.Update();
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function executes the OCR processing for an image scanned by OCR-AB
        /// (analog OCR) within the ECC recongition area.
        /// </summary>
        /// <param name="dwTransactionNumber"></param>
        /// <param name="eImageSource"></param>
        /// <param name="szFileName"></param>
        /// <param name="mfOcrAB"></param>
        /// <returns></returns>
        public unsafe ErrorCode GetOcrABText(
            UInt32 dwTransactionNumber, OcrImageSource eImageSource, 
            string szFileName, MFOcrAb mfOcrAB)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {                
                if (mfOcrAB == null)
                {
                    err = LibWrapper.BiGetOcrABText(m_iHandle, dwTransactionNumber, (byte)eImageSource, szFileName, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiGetOcrABText(m_iHandle, dwTransactionNumber, (byte)eImageSource, szFileName, mfOcrAB.StructPointer);
                    mfOcrAB.Update();
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function makes the printing device write/read directly 
        /// using a specified command.
        /// </summary>
        /// <param name="writeCmd"></param>
        /// <param name="readBuff"></param>
        /// <param name="timeout"></param>
        /// <param name="nullTerminate"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public ErrorCode DeviceIO(Byte[] writeCmd, ref Byte[] readBuff, int timeout, bool nullTerminate, byte option)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // A null writeCmd is sent with length 0.
            int writeCmdLen = 0;
            if (writeCmd != null)
                writeCmdLen = writeCmd.Length;

            // Calcurate max data that can be readed
            int maxReadLen = 0;
            // maxReadLen goes in as the buffer capacity and comes back as the number of bytes
            // actually read.
            if (readBuff != null)
                maxReadLen = readBuff.Length;

            try
            {
                err = LibWrapper.BiDeviceIO(
                    m_iHandle,
                    writeCmdLen, writeCmd, ref maxReadLen, readBuff,
                    timeout,
                    nullTerminate, option);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            // Returns real data
            if (err == ErrorCode.SUCCESS)
            {
                // The result is trimmed to the bytes read. Example: a 250-byte buffer with 12
                // bytes read becomes a new 12-byte array. On failure readBuff is left exactly as
                // passed in.
                Byte[] data = new Byte[maxReadLen];
                for (int i = 0; i < maxReadLen; ++i)
                {
                    data[i] = readBuff[i];
                }
                readBuff = data;
            }

            return UpdateLastError(err);
        }
        
        /// <summary>
        /// Direct I/F command execution function for user command.
        /// </summary>
        /// <param name="writeCmd"></param>
        /// <param name="readBuff"></param>
        /// <param name="timeout"></param>
        /// <param name="nullTerminate"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public ErrorCode DirectIOEx(byte[] writeCmd, ref Byte[] readBuff, int timeout, bool nullTerminate, byte option)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // Nulls are replaced with empty arrays, so the driver always receives an array and a
            // length of 0.
            if (writeCmd == null)
                writeCmd = new byte[] { };

            if (readBuff == null)
                readBuff = new byte[] { };

            // Calcurate max data that can be readed
            int maxReadLen = readBuff.Length;

            try
            {
                err = LibWrapper.BiDirectIOEx(m_iHandle, writeCmd.Length, writeCmd, ref maxReadLen, readBuff, timeout, nullTerminate, option);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            // Returns real data
            if (err == ErrorCode.SUCCESS)
            {
                // Trimmed to the bytes read, as in DeviceIO. On failure readBuff is left as
                // passed.
                byte[] data = new Byte[maxReadLen];
                for (int i = 0; i < maxReadLen; ++i)
                {
                    data[i] = readBuff[i];
                }
                readBuff = data;
            }
            return UpdateLastError(err);
        }
        /// <summary>
        /// Direct I/F function for user command. Command and response is string.
        /// </summary>
        /// <param name="writeCmd"></param>
        /// <param name="response"></param>
        /// <param name="timeout"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public ErrorCode DirectIOEx(byte[] writeCmd, out string response, int timeout, byte option)
        {
            // A fresh 250-byte buffer is used with null termination requested. The reply is read
            // up to the first zero byte, each byte widened to one char (0x41 → 'A', 0xE9 →
            // U+00E9). On failure the buffer is still all zeros, so response is "".
            byte[] readBuff = new byte[SIZE];
            ErrorCode err = DirectIOEx(writeCmd, ref readBuff, timeout, true, option);
            response = "";
            for (int i = 0; i < readBuff.Length; i++)
            {
                if (readBuff[i] == 0) break;
                response += (char)readBuff[i];
            }
            // No second UpdateLastError is needed, because the inner call already recorded any
            // failure.
            return err;
        }
        /// <summary>
        /// Direct I/F function for pseudo print function. 
        /// Dummy command. Doesn't expect response.
        /// </summary>
        /// <param name="writeCmd"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public ErrorCode DirectIOEx(byte[] writeCmd, int timeout)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // Calcurate max data that can be readed
            byte[] readBuff = new byte[] { };
            // No reply is expected: the read buffer is empty with capacity 0, null termination is
            // off, and option is fixed at 1.
            int maxReadLen = 0;

            try
            {
                // A null writeCmd throws NullReferenceException here, before the driver is called.
                err = LibWrapper.BiDirectIOEx(m_iHandle, writeCmd.Length, writeCmd, ref maxReadLen, readBuff, timeout, false, 1);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function allows a particular command to be sent directly to the printing device 
        /// and receives the particular data and outputs to the specified file name.
        /// </summary>
        /// <param name="cmdName"></param>
        /// <param name="readName"></param>
        /// <param name="readBuf"></param>
        /// <param name="timeout"></param>
        /// <param name="nullTerminate"></param>
        /// <returns></returns>
        public ErrorCode DirectSendRead(string cmdName, string readName, ref Byte[] readBuf, int timeout, bool nullTerminate)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // A null buffer becomes an empty one, so the driver is asked for 0 bytes.
            if (readBuf == null)
                readBuf = new byte[] { };

            // Calcurate max data that can be readed
            int maxReadLen = readBuf.Length;

            try
            {
                err = LibWrapper.BiDirectSendRead(m_iHandle, cmdName, readName, ref maxReadLen, readBuf, timeout, nullTerminate);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            // Returns real data
            if (err == ErrorCode.SUCCESS)
            {
                // Trimmed to the bytes read. On failure readBuf is left as passed.
                byte[] data = new Byte[maxReadLen];
                for (int i = 0; i < maxReadLen; ++i)
                {
                    data[i] = readBuf[i];
                }
                readBuf = data;
            }
            return UpdateLastError(err);
        }

        /// <summary>
        /// This function allows a particular command to be sent directly to the printing device 
        /// and receives the particular data and outputs to the specified file name.
        /// </summary>
        /// <param name="cmdName"></param>
        /// <param name="readName"></param>
        /// <param name="response"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public ErrorCode DirectSendRead(string cmdName, string readName, out string response, int timeout)
        {
            // Same 250-byte, stop-at-first-zero conversion as the string overload of DirectIOEx.
            // The reply is "" on failure.
            byte[] readBuf = new byte[SIZE];
            ErrorCode err = DirectSendRead(cmdName, readName, ref readBuf, timeout, true);
            response = "";
            for (int i = 0; i < readBuf.Length; i++)
            {
                if (readBuf[i] == 0) break;
                response += (char)readBuf[i];
            }
            return UpdateLastError(err);
        }

        /// <summary>
        /// This function outputs the specified configuration file in which the printing device format 
        /// is recorded, to the printing device.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public ErrorCode SendDataFile(string filename)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSendDataFile(m_iHandle, filename);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function cleans a MICR head.
        /// </summary>
        /// <returns></returns>
        public ErrorCode MICRCleaning()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiMICRCleaning(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function performs paper cutting at the current paper position.
        /// </summary>
        /// <param name="autocuttype"></param>
        /// <returns></returns>
        public ErrorCode AutoCutRollPaper(AutoCutType autocuttype)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiAutoCutRollPaper(m_iHandle, (int)autocuttype);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        ///<summary>
        /// This function execute the ink mechanism cleaning function.
        ///</summary>
        ///<returns></returns>
        public ErrorCode InkHeadCleaning()
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiInkHeadCleaning(m_iHandle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function opens the drawer.
        /// </summary>
        /// <param name="drawer"></param>
        /// <param name="pulse"></param>
        /// <returns></returns>
        public ErrorCode OpenDrawer(Drawer drawer, OpenPulse pulse)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiOpenDrawer(m_iHandle, (byte)drawer, (byte)pulse);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the document number that is used for this process time.
        /// </summary>
        /// <param name="transactionNumber"></param>
        /// <returns></returns>
        public ErrorCode SetTransactionNumber(int transactionNumber)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // The transaction number must be 0 or greater.
            if (InvalidUInt(transactionNumber))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            
            try
            {
                err = LibWrapper.BiSetTransactionNumber(m_iHandle, transactionNumber);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the next document number that is used for this process time, 
        /// which is increased by the increment specified.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="increment"></param>
        /// <returns></returns>
        public ErrorCode SetTransactionNumberWithIncrement(int number, int increment)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // Both the number and the increment must be 0 or greater. The first failing check
            // returns without calling the driver.
            if (InvalidUInt(number))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUInt(increment))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiSetTransactionNumberWithIncremental(m_iHandle, number, increment);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the waterfall function.
        /// </summary>
        /// <param name="eWaterfallMode"></param>
        /// <returns></returns>
        public ErrorCode SetWaterfallMode(WaterfallMode eWaterfallMode)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetWaterfallMode(m_iHandle, (byte)eWaterfallMode);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the processing for after scanning.
        /// </summary>
        /// <param name="bEject"></param>
        /// <param name="bStamp"></param>
        /// <param name="bNextCheck"></param>
        /// <returns></returns>
        public ErrorCode SetBehaviorToScnResult(MfEject bEject, MfStamp bStamp, MfProcessContinue bNextCheck)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetBehaviorToScnResult(m_iHandle, (byte)bEject, (byte)bStamp, (byte)bNextCheck);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the monitoring time interval.
        /// </summary>
        /// <param name="noPrnInterval"></param>
        /// <param name="prnInterval"></param>
        /// <returns></returns>
        public ErrorCode SetMonInterval(int noPrnInterval, int prnInterval)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // Each interval must fit in 0 to 65535.
            if (InvalidUShort(noPrnInterval))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUShort(prnInterval))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiSetMonInterval(m_iHandle, (UInt16)noPrnInterval, (UInt16)prnInterval);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the thickness of paper in which Bank Printer driver can correctly 
        /// detect the jam of the paper.<para>
        /// This function is used to prevent incorrect detection of paper jam because the thickness 
        /// of actual paper is thinner than envelopes.</para>
        /// </summary>
        /// <param name="wThreshold"></param>
        /// <returns></returns>
        public ErrorCode SetPaperThickness(ushort wThreshold)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetPaperThickness(m_iHandle, wThreshold);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function controls the buzzer function.
        /// </summary>
        /// <param name="bTone"></param>
        /// <param name="bCount"></param>
        /// <param name="wOnTime"></param>
        /// <param name="wOffTime"></param>
        /// <returns></returns>
        public ErrorCode RingBuzzer(MfBuzzerTone bTone, byte bCount, UInt16 wOnTime, UInt16 wOffTime)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiRingBuzzer(m_iHandle, (byte)bTone, bCount, wOnTime, wOffTime);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function: When media jam is detected when printing, cancel the printing and eject the media.
        /// </summary>
        /// <param name="jamDetect"></param>
        /// <returns></returns>
        public ErrorCode SelectJamDetect(JamDetect jamDetect)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSelectJamDetect(m_iHandle, (int)jamDetect);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function loads a setting file used for the API operation.
        /// </summary>
        /// <param name="SettingFilePath"></param>
        /// <returns></returns>
        public ErrorCode LoadAPISettings(string SettingFilePath)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiLoadAPISettings(m_iHandle, SettingFilePath);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies a scan unit to be used.
        /// </summary>
        /// <param name="scanUnit"></param>
        /// <returns></returns>
        public ErrorCode SCNSelectScanUnit(ScanUnit scanUnit)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNSelectScanUnit(m_iHandle, (byte)scanUnit);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies a scan side to be used.
        /// </summary>
        /// <param name="scanFace"></param>
        /// <returns></returns>
        public ErrorCode SCNSelectScanFace(ScanSide scanFace)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNSelectScanFace(m_iHandle, (byte)scanFace);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets a scan area during the image scanning.
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        public ErrorCode SCNSetScanArea(Rectangle area)
        {
            // Right and Bottom are Left + Width and Top + Height. Example: Rectangle(10, 20, 100,
            // 50) is sent as 10, 20, 110, 70. Each must fit in a byte, or ERR_PARAM is returned.
            return SCNSetScanArea(area.Left, area.Top, area.Right, area.Bottom);
        }

        /// <summary>
        /// This function sets a scan area during the image scanning. 
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public ErrorCode SCNSetScanArea(int startX, int startY, int endX, int endY)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // Every coordinate must be 0 to 255. All four are checked before any driver call.
            if (InvalidByte(startX))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidByte(startY))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidByte(endX))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidByte(endY))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiSCNSetScanArea(m_iHandle, (byte)startX, (byte)startY, (byte)endX, (byte)endY);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the number of documents which are continuously processible, 
        /// used for continuous image scanning and MICR recognition.
        /// </summary>
        /// <param name="bNumber"></param>
        /// <returns></returns>
        public ErrorCode SetNumberOfDocuments(byte bNumber)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetNumberOfDocuments(m_iHandle, bNumber);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function selects error is whether the document ejection and the execution 
        /// when continuous processing is done.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public ErrorCode SelectErrorEjectAtContinuously(ErrorEjectError error, ErrorEjectSetting setting)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSelectErrorEjectAtContinuously(m_iHandle, (int)error, (int)setting);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function decides the scan start point of the OCR-AB process.
        /// </summary>
        /// <param name="eOcrOrigin"></param>
        /// <returns></returns>
        public ErrorCode SetOcrABAreaOrigin(OcrOrigin eOcrOrigin)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetOcrABAreaOrigin(m_iHandle, (byte)eOcrOrigin);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the cropping area at the image scanning. 
        /// </summary>
        /// <param name="areaNo"></param>
        /// <param name="area"></param>
        /// <returns></returns>
        public ErrorCode SCNSetCroppingArea(byte areaNo, Rectangle area)
        {
            // Same Right and Bottom conversion and 0 to 255 limit as SCNSetScanArea(Rectangle).
            return SCNSetCroppingArea(areaNo, area.Left, area.Top, area.Right, area.Bottom);
        }

        /// <summary>
        /// This function sets the cropping area at the image scanning.
        /// </summary>
        /// <param name="areaNo"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public ErrorCode SCNSetCroppingArea(byte areaNo, int startX, int startY, int endX, int endY)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            if (InvalidByte(startX))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidByte(startY))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidByte(endX))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidByte(endY))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiSCNSetCroppingArea(m_iHandle, areaNo, (byte)startX, (byte)startY, (byte)endX, (byte)endY);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function serves to process settings when bunches of characters were the result of MICR recognition. 
        /// These settings take effect at the same time as the execution of the BiSCNMICRFunction function.
        /// </summary>
        /// <param name="charSel"></param>
        /// <param name="detailSel"></param>
        /// <param name="errorSel"></param>
        /// <returns></returns>
        public ErrorCode MICRSelectDataHandling(CharSelect charSel, DetailSelect detailSel, MfErrorSelect errorSel)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiMICRSelectDataHandling(m_iHandle, (byte)charSel, (byte)detailSel, (byte)errorSel);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets whether the space characters concedered as a part of MICR recognition result 
        /// or not as well as specific symbol characters.<para>
        /// It is used in combination with <see cref="MFDevice.MICRSelectDataHandling"/></para>
        /// </summary>
        /// <param name="removeSpace"></param>
        /// <returns></returns>
        public ErrorCode MICRClearSpaces(RemoveSpace removeSpace)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiMICRClearSpaces(m_iHandle, (byte)removeSpace);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the option regarding image generation.
        /// </summary>
        /// <param name="imagetypeoption"></param>
        /// <returns></returns>
        public ErrorCode SCNSetImageTypeOption(ImageTypeOption imagetypeoption)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNSetImageTypeOption(m_iHandle, (uint)imagetypeoption);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets whether or not an also contacted check should be deemed as a rejected document at the image scanning. 
        /// </summary>
        /// <param name="imagetype"></param>
        /// <returns></returns>
        public ErrorCode SCNSelectScanImage(ImageType imagetype)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNSelectScanImage(m_iHandle, (byte)imagetype);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the format type of the image scanned.
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public ErrorCode SCNSetImageFormat(Format format)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNSetImageFormat(m_iHandle, (byte)format);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function configures settings for the image quality of the image scanning.
        /// </summary>
        /// <param name="colorDepth"></param>
        /// <param name="threshold"></param>
        /// <param name="color"></param>
        /// <param name="exOption"></param>
        /// <returns></returns>
        public ErrorCode SCNSetImageQuality(ColorDepth colorDepth, double threshold, Color color, ExOption exOption)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // NaN passes this check because every comparison with NaN is false. It is handled
            // separately just below.
            if (double.IsInfinity(threshold) || (threshold < -1.0) || (threshold > 1.0))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            // Mapping from the public range to the driver's signed byte. NaN becomes the sentinel
            // -128. Any other value is multiplied by 127 and truncated toward zero: 1.0 → 127, 0.5
            // → 63 (63.5 truncated), -1.0 → -127. No number in range yields -128, so it is left
            // for NaN alone.
            sbyte convThreshold;
            if (double.IsNaN(threshold))
                convThreshold = -128;
            else
                convThreshold = (sbyte)(threshold*127.0);

            try
            {
                err = LibWrapper.BiSCNSetImageQuality(m_iHandle, (byte)colorDepth, convThreshold, (byte)color, (byte)exOption);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the image quality of image scanning.
        /// </summary>
        /// <param name="brightness"></param>
        /// <param name="contrast"></param>
        /// <param name="gamma"></param>
        /// <returns></returns>
        public ErrorCode SCNSetImageAdjustment(Brightness brightness, Contrast contrast, Gamma gamma)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSCNSetImageAdjustment(m_iHandle, (int)brightness, (int)contrast, (uint)gamma);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the current printing station from a few printer stations.
        /// </summary>
        /// <param name="station"></param>
        /// <returns></returns>
        public ErrorCode SetPrintStation(PrintingStation station)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetPrintStation(m_iHandle, (UInt16)station);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the alignment of text string to print data such as endorsement data.
        /// </summary>
        /// <param name="alignment"></param>
        /// <returns></returns>
        public ErrorCode SetPrintAlignment(Alignment alignment)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetPrintAlignment(m_iHandle, (int)alignment);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function selects whether the speed priority printing or the print quality priority printing,
        /// and the printing direction.
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public ErrorCode SetPrintControl(PrintSpeed speed, PrintDirection direction)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetPrintControl(m_iHandle, (byte)speed, (byte)direction);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the print origin.
        /// </summary>
        /// <param name="horizontal"></param>
        /// <param name="vertical"></param>
        /// <returns></returns>
        public ErrorCode SetPrintPosition(int horizontal, int vertical)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            if (InvalidUShort(horizontal))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUShort(vertical))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiSetPrintPosition(m_iHandle, (UInt16)horizontal, (UInt16)vertical);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the print character size.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public ErrorCode SetPrintSize(int width, int height)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            if (InvalidUShort(width))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUShort(height))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiSetPrintSize(m_iHandle, (UInt16)width, (UInt16)height);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the endorse direction of the electric endorser.
        /// </summary>
        /// <param name="eDirection"></param>
        /// <returns></returns>
        public ErrorCode SetEndorseDirection(ElectricEndorseDirection eDirection)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetEndorseDirection(m_iHandle, (byte)eDirection);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets the cut sheet settings of the specified printer.
        /// </summary>
        /// <param name="Number"></param>
        /// <param name="scan"></param>
        /// <returns></returns>
        public ErrorCode SetPrintCutSheetSettings(byte Number, ScanEnable scan)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetPrintCutSheetSettings(m_iHandle, Number, (byte)scan);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function sets an image type to be used with PrintMemoryImage function.
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public ErrorCode SetPrintImageMethod(PrintImageType method)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetPrintImageMethod(m_iHandle, (int)method);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// LoadTemplatePrintArea : Load the template introduced in the CSV filePath.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="LoadNum"></param>
        /// <returns></returns>
        public ErrorCode LoadTemplatePrintArea(string FilePath, out int LoadNum)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiLoadTemplatePrintArea(m_iHandle, FilePath, out LoadNum);
            }
            catch (System.EntryPointNotFoundException)
            {
                // LoadNum is zeroed because an out parameter must be assigned on every path.
                LoadNum = 0;
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// SetTemplatePrintArea : Set the print data using the template.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="areaname"></param>
        /// <param name="info"></param>
        /// <param name="transactionNumber"></param>
        /// <returns></returns>
        public unsafe ErrorCode SetTemplatePrintArea(
            AreaSelectMode mode, string areaname,
            MFPrintAreaInfo info, UInt32 transactionNumber)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                if (info == null)
                {
                    err = LibWrapper.BiSetTemplatePrintArea(m_iHandle, (int)mode, areaname, (IntPtr)null, transactionNumber);
                }
                else
                {
                    err = LibWrapper.BiSetTemplatePrintArea(m_iHandle, (int)mode, areaname, info.StructPointer, transactionNumber);
                    info.Update();
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }
        /// <summary>
        /// This function sets the memory area type for configures.
        /// </summary>
        /// <param name="configID"></param>
        /// <param name="configType"></param>
        /// <returns></returns>
        public ErrorCode SetConfigure(ConfigID configID, ConfigType configType)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiSetConfigure(m_iHandle, (uint)configID, (uint)configType);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the value of the specified counter.
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="cumulative"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public ErrorCode GetCounter(CounterIndex counter, bool cumulative, out int value)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            value = 0;
            byte iCounter = (byte)counter;
            // Cumulative counters are addressed by adding 0x80, so counter 3 becomes 0x83. Byte
            // arithmetic wraps in an unchecked context, so an index already at or above 0x80
            // wraps, e.g. 0x90 becomes 0x10.
            if (cumulative) iCounter += 0x80;

            try
            {
                err = LibWrapper.BiGetCounter(m_iHandle, iCounter, out value);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the value of the specified counter.
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public ErrorCode GetCounter(byte counter, out int value)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            
            value = 0;

            try
            {
                err = LibWrapper.BiGetCounter(m_iHandle, counter, out value);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the error code of the error to be cleared 
        /// and then clears iIndex failed item by clearing the error code 
        /// corresponding to the time of transaction number.
        /// </summary>
        /// <param name="iIndex"></param>
        /// <param name="lpbOfflinecode"></param>
        /// <returns></returns>
        public ErrorCode GetOfflineCodeByIndex(int iIndex, out byte lpbOfflinecode)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            lpbOfflinecode = 0;

            try
            {
                err = LibWrapper.BiGetOfflineCodeByIndex(m_iHandle, iIndex, out lpbOfflinecode);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the type of printing device connected to 
        /// the computer and its font settings.
        /// </summary>
        /// <param name="typeid"></param>
        /// <param name="font"></param>
        /// <param name="exrom"></param>
        /// <param name="euspecial"></param>
        /// <returns></returns>
        public ErrorCode GetType(out byte typeid, out byte font, out byte exrom, out byte euspecial)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            
            typeid = 0;
            font = 0;
            exrom = 0;
            euspecial = 0;

            try
            {
                err = LibWrapper.BiGetType(m_iHandle, out typeid, out font, out exrom, out euspecial);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains Transaction Number, which is the identifying 
        /// value of processed data.
        /// </summary>
        /// <param name="transactionNumber"></param>
        /// <returns></returns>
        public ErrorCode GetTransactionNumber(out int transactionNumber)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            transactionNumber = 0;

            try
            {
                err = LibWrapper.BiGetTransactionNumber(m_iHandle, out transactionNumber);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the version information of the driver and printer currently used.
        /// </summary>
        /// <param name="eDriverType"></param>
        /// <param name="eType"></param>
        /// <param name="ptVersion"></param>
        /// <returns></returns>
        public unsafe ErrorCode GetVersion(DriverType eDriverType, VersionType eType, MFVersion ptVersion)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                if (ptVersion == null)
                {
                    // No device handle is passed to this driver call.
                    err = LibWrapper.BiGetVersion((int)eDriverType, (int)eType, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiGetVersion((int)eDriverType, (int)eType, ptVersion.StructPointer);
                    // Here the object is read back only on success, unlike the other readers in
                    // this class.
                    if (err == ErrorCode.SUCCESS)
                    {
                        ptVersion.Update();
                    }
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains a list of the cropping areas that are set within the Image 
        /// Scanning range used by the SCN/MICR function.
        /// </summary>
        /// <param name="areas"></param>
        /// <returns></returns>
        public ErrorCode SCNGetCroppingAreas(out byte[] areas)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            areas = null;

            try
            {
                // 254 records of 5 bytes make a 1270-byte buffer. wAreasTotalSize goes in as that
                // capacity and comes back as the size the driver reports. The returned array takes
                // the reported size, but at most 1270 bytes are copied into it. The array is built
                // even when err is a failure.
                byte[] adwArea = new byte[254 * 5];
                UInt16 wAreasTotalSize = (UInt16)(254 * 5);
                err = LibWrapper.BiSCNGetCroppingArea(m_iHandle, ref wAreasTotalSize, adwArea);
                areas = new byte[wAreasTotalSize];
                Array.Copy(adwArea, areas, Math.Min(254 * 5, (int)wAreasTotalSize));
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }
        /// <summary>
        /// This function obtains a list of the cropping areas that are set within 
        /// the Image Scanning range used by the SCN/MICR function.
        /// </summary>
        /// <param name="areas"></param>
        /// <returns></returns>
        public ErrorCode SCNGetCroppingAreas(out Hashtable areas)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            areas = null;

            try
            {
                byte[] adwArea = new byte[254 * 5];
                UInt16 wAreasTotalSize = (UInt16)(254 * 5);
                err = LibWrapper.BiSCNGetCroppingArea(m_iHandle, ref wAreasTotalSize, adwArea);
                // Each 5-byte record is {area number, startX, startY, endX, endY} and becomes a
                // Rectangle of size end minus start. Example: {2, 10, 20, 110, 70} gives key 2
                // with Rectangle(10, 20, 100, 50). Keys are boxed bytes, so a lookup with an int
                // key such as areas[2] finds nothing; use areas[(byte)2]. A repeated area number
                // makes Hashtable.Add throw ArgumentException, which is not caught.
                areas = new Hashtable(wAreasTotalSize / 5);
                // The loop stops at the reported size or at the buffer end, whichever comes first.
                // Since i is a multiple of 5 and at most 1265, i + 4 never passes index 1269.
                for (int i = 0; i < wAreasTotalSize && i < 254 * 5; i += 5)
                {
                    Rectangle rect = new Rectangle(adwArea[i + 1], adwArea[i + 2], adwArea[i + 3] - adwArea[i + 1], adwArea[i + 4] - adwArea[i + 2]);
                    areas.Add(adwArea[i], rect);
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the status of the printing device.
        /// </summary>
        /// <param name="asb"></param>
        /// <returns></returns>
        public ErrorCode GetRealStatus(out ASB asb)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            int iasb = (int)ASB.ASB_OK;
            try
            {
                err = LibWrapper.BiGetRealStatus(m_iHandle, out iasb);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            // Masked like the Status property. If the entry point is missing, ASB_OK is returned
            // with ERR_NOT_SUPPORT.
            asb = (ASB)(iasb & ASBMASK);

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the image file format type which is set using 
        /// the BiSCNSetImageFormat function.
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public ErrorCode SCNGetImageFormat(out Format format)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // TIFF is returned only when the entry point is missing.
            byte ibFormat = (byte)Format.EPS_BI_SCN_TIFF;
            try
            {
                err = LibWrapper.BiSCNGetImageFormat(m_iHandle, out ibFormat);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            format = (Format)ibFormat;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains information about the image quality which is set using 
        /// the BiSCNSetImageQuality function.
        /// </summary>
        /// <param name="colorDepth"></param>
        /// <param name="threshold"></param>
        /// <param name="color"></param>
        /// <param name="exOption"></param>
        /// <returns></returns>
        public ErrorCode SCNGetImageQuality(out ColorDepth colorDepth, out double threshold, out Color color, out ExOption exOption)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // These are returned only when the entry point is missing. After a driver call,
            // whatever the driver wrote is returned even when err is a failure.
            colorDepth = ColorDepth.EPS_BI_SCN_24BIT;
            threshold = double.NaN;
            color = Color.EPS_BI_SCN_COLOR;
            exOption = ExOption.EPS_BI_SCN_SHARP_CUSTOM2;

            try
            {
                byte bt_cdepth;
                sbyte ibt_thresh;
                byte bt_color;
                byte bt_exoption;
                err = LibWrapper.BiSCNGetImageQuality(m_iHandle,
                    out bt_cdepth, out ibt_thresh, out bt_color, out bt_exoption);
                colorDepth = (ColorDepth)bt_cdepth;
                // Inverse of SCNSetImageQuality: -128 means NaN, and anything else is divided by
                // 127. Because of truncation on the way in, values do not round-trip exactly: 0.5
                // is stored as 63 and read back as about 0.496.
                if (ibt_thresh == -128)
                    threshold = double.NaN;
                else
                    threshold = (double)ibt_thresh / 127.0;
                color = (Color)bt_color;
                exOption = (ExOption)bt_exoption;
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the scan area which is set using the BiSCNSetScanArea function.
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        public ErrorCode SCNGetScanArea(out Rectangle area)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                byte startX;
                byte startY;
                byte endX;
                byte endY;
                err = LibWrapper.BiSCNGetScanArea(m_iHandle,
                    out startX, out startY, out endX, out endY);
                // Width and height are end minus start, the inverse of SCNSetScanArea(Rectangle).
                // An end below its start gives a negative size.
                area = new Rectangle(startX, startY, endX - startX, endY - startY);
            }
            catch (System.EntryPointNotFoundException)
            {
                // The out parameter must be assigned on this path too, so an empty rectangle is
                // returned.
                area = new Rectangle();
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the scan area which is set using the BiSCNSetScanArea function.
        /// </summary>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public ErrorCode SCNGetScanArea(out int startX, out int startY, out int endX, out int endY)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            startX = 0;
            startY = 0;
            endX = 0;
            endY = 0;

            try
            {
                byte sx, sy, ex, ey;
                err = LibWrapper.BiSCNGetScanArea(m_iHandle, out sx, out sy, out ex, out ey);
                startX = sx;
                startY = sy;
                endX = ex;
                endY = ey;
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the results of Image Quality Analysis(IQA).
        /// </summary>
        /// <param name="dwTransactionNumber"></param>
        /// <param name="pResult"></param>
        /// <returns></returns>
        public ErrorCode GetIqaResult(int dwTransactionNumber, MFIqaResult pResult)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // The transaction number is reinterpreted as UInt32, so -1 becomes 4294967295.
                // pResult must not be null. Update runs even when the call failed.
                err = LibWrapper.BiGetIqaResult(m_iHandle, (UInt32)dwTransactionNumber, pResult.Struct());
                pResult.Update();
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the image from the SCN/MICR function process.
        /// </summary>
        /// <param name="transactionNumber"></param>
        /// <param name="mfScan"></param>
        /// <returns></returns>
        public unsafe ErrorCode GetScanImage(Int32 transactionNumber, MFScan mfScan)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                if (mfScan == null)
                {
                    err = LibWrapper.BiGetScanImage(m_iHandle, transactionNumber, (IntPtr)null);
                }
                else
                {
                    err = LibWrapper.BiGetScanImage(m_iHandle, transactionNumber, mfScan.StructPointer);
                    mfScan.Update();
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the MICR recognition result of the image 
        /// scanning by the SCN/MICR function.
        /// </summary>
        /// <param name="transactionNumber"></param>
        /// <param name="mfMicr"></param>
        /// <returns></returns>
        public unsafe ErrorCode GetMicrText(Int32 transactionNumber, MFMicr mfMicr)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                if (mfMicr == null)
                {
                    err = LibWrapper.BiGetMicrText(m_iHandle, transactionNumber, (IntPtr)null);
                }
                else
                {
                    // The object is cleared before the driver fills it, so nothing from an earlier
                    // read is mixed into this result.
                    mfMicr.Clear();
                    err = LibWrapper.BiGetMicrText(m_iHandle, transactionNumber, mfMicr.StructPointer);
                    mfMicr.Update();
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the attachment detection state.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public ErrorCode SCNGetClampStatus(out byte status)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // 1 << 6 = 0x40. This value survives only when the entry point is missing, because a
            // completed driver call overwrites it.
            status = 1<<6;   // with clump

            try
            {
                err = LibWrapper.BiSCNGetClumpStatus(m_iHandle, out status);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// Reads the MICR status byte from the driver. 0 is returned when the entry point is
        /// missing.
        /// </summary>
        public ErrorCode MICRGetStatus(out byte status)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            status = 0;

            try
            {
                err = LibWrapper.BiMICRGetStatus(m_iHandle, out status);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the option regarding image generation.
        /// </summary>
        /// <param name="imagetypeoption"></param>
        /// <returns></returns>
        public ErrorCode SCNGetImageTypeOption(out ImageTypeOption imagetypeoption)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // 0x00000008 is returned only when the entry point is missing.
            UInt32 UI32ImageTypeOption = 0x00000008;

            try
            {
                err = LibWrapper.BiSCNGetImageTypeOption(m_iHandle, out UI32ImageTypeOption);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            imagetypeoption = (ImageTypeOption)UI32ImageTypeOption;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the cut sheet settings of the specified printer.
        /// </summary>
        /// <param name="Number"></param>
        /// <param name="Scan"></param>
        /// <returns></returns>
        public ErrorCode GetPrintCutSheetSettings(out int Number, out ScanEnable Scan)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            byte bt_Number = 0;
            byte bt_Scan = 0;

            try
            {
                err = LibWrapper.BiGetPrintCutSheetSettings(m_iHandle, out bt_Number, out bt_Scan);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            // Both values stay 0 when the entry point is missing.
            Number = bt_Number;
            Scan   = (ScanEnable)bt_Scan;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets an image type used with PrintMemoryImage function.
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public ErrorCode GetPrintImageMethod(out PrintImageType method)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            Int32 iMethod = 0;

            try
            {
                err = LibWrapper.BiGetPrintImageMethod(m_iHandle, out iMethod);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            method = (PrintImageType)iMethod;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the image quality.
        /// </summary>
        /// <param name="brightness"></param>
        /// <param name="contrast"></param>
        /// <param name="gamma"></param>
        /// <returns></returns>
        public ErrorCode SCNGetImageAdjustment(out Brightness brightness, out Contrast contrast, out Gamma gamma)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            Int32 iBrightness = 0;
            Int32 iContrast = 0;
            UInt32 uiGamma = 0;

            try
            {
                err = LibWrapper.BiSCNGetImageAdjustment(m_iHandle,  out iBrightness, out iContrast, out uiGamma);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            brightness = (Brightness)iBrightness;
            contrast = (Contrast)iContrast;
            gamma = (Gamma)uiGamma;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This is a function to obtain and analyze the printer's capability.
        /// </summary>
        /// <param name="printerID"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public ErrorCode GetPrnCapability(byte printerID, out Byte[] data)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // An 80-byte buffer is used, with bufferSize going in as 80 and coming back as the
            // reported length. On failure an empty array is returned. On success the array has the
            // reported length, and at most 80 bytes are copied into it.
            Byte[] fontList = new Byte[80];
            byte bufferSize = 80;

            try
            {
                err = LibWrapper.BiGetPrnCapability(m_iHandle, printerID, ref bufferSize, fontList);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            if (err != ErrorCode.SUCCESS)
            {
                bufferSize = 0;
            }
            data = new byte[bufferSize];
            if (err == ErrorCode.SUCCESS)
            {
                for (int i = 0; i < bufferSize && i < 80; ++i)
                {
                    data[i] = fontList[i];
                }
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function is to obtain and analyze the printer's capability.
        /// </summary>
        /// <param name="printerID"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public ErrorCode GetPrnCapability(byte printerID, out string data)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            Byte[] fontList = new Byte[80];
            byte bufferSize = 80;

            try
            {
                err = LibWrapper.BiGetPrnCapability(m_iHandle, printerID, ref bufferSize, fontList);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            // The text stops at the first zero byte, the reported length or 80 bytes, whichever
            // comes first. It is "" on failure.
            data = "";
            if (err == ErrorCode.SUCCESS)
            {
                for (int i = 0; i < bufferSize && i < 80; ++i)
                {
                    if (fontList[i] == 0) break;
                    data += (char)fontList[i];
                }
            }
            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the current printing station.
        /// </summary>
        /// <param name="station"></param>
        /// <returns></returns>
        public ErrorCode GetPrintStation(out PrintingStation station)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            UInt16 wStation = (UInt16)PrintingStation.MF_ST_NONE;
            
            try
            {
                err = LibWrapper.BiGetPrintStation(m_iHandle, out wStation);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            station = (PrintingStation)wStation;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the setting of text string alignment 
        /// to print data such as endorsement data.
        /// </summary>
        /// <param name="alignment"></param>
        /// <returns></returns>
        public ErrorCode GetPrintAlignment(out Alignment alignment)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            int iAlignment = (int)Alignment.MF_PRINT_ALIGNMENT_NONE;

            try
            {
                err = LibWrapper.BiGetPrintAlignment(m_iHandle, out iAlignment);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            alignment = (Alignment)iAlignment;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the current printing speed and printing direction.
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public ErrorCode GetPrintControl(out PrintSpeed speed, out PrintDirection direction)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            byte bSpeed = (byte)PrintSpeed.MF_PRINT_SPEED_NORMAL;
            byte bDirection = (byte)PrintDirection.MF_PRINT_DIRECTION_SINGLE;

            try
            {
                err = LibWrapper.BiGetPrintControl(m_iHandle, out bSpeed, out bDirection);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            speed = (PrintSpeed)bSpeed;
            direction = (PrintDirection)bDirection;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the print origin.
        /// </summary>
        /// <param name="horizontal"></param>
        /// <param name="vertical"></param>
        /// <returns></returns>
        public ErrorCode GetPrintPosition(out int horizontal, out int vertical)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            ushort dwPx = 0;
            ushort dwPy = 0;

            try
            {
                err = LibWrapper.BiGetPrintPosition(m_iHandle, out dwPx, out dwPy);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            horizontal = dwPx;
            vertical = dwPy;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the print character size.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public ErrorCode GetPrintSize(out int width, out int height)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            ushort ddX = 0;
            ushort ddY = 0;

            try
            {
                err = LibWrapper.BiGetPrintSize(m_iHandle, out ddX, out ddY);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            width = ddX;
            height = ddY;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies the storage used to store an image 
        /// with the <see cref="MFDevice.ESCNStoreImage(int, String, String, byte)" /> 
        /// function or retrieve an image with the 
        /// <see cref="MFDevice.ESCNRetrieveImage(int, String, String, out byte[])" /> function.
        /// </summary>
        /// <param name="storage"></param>
        /// <returns></returns>
        public static ErrorCode ESCNEnable(Storage storage)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                // This method is static, so no handle is involved and LastError is not updated.
                // The return value is the only report.
                err = LibWrapper.BiESCNEnable((byte)storage);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return err;
        }

        /// <summary>
        /// This function defines a cropped area and gives it an identification value, <i>areaID</i>.
        /// <seealso cref="MFDevice.ESCNStoreImage(int, String, String, byte)"/>
        /// </summary>
        /// <param name="areaNo"></param>
        /// <param name="area"></param>
        /// <returns></returns>
        public ErrorCode ESCNDefineCropArea(byte areaNo, Rectangle area)
        {
            return ESCNDefineCropArea(areaNo, area.Left, area.Top, area.Right, area.Bottom);
        }

        /// <summary>
        /// This function defines a cropped area and gives it an identification value, <i>areaID</i>.
        /// <seealso cref="MFDevice.ESCNStoreImage(int, String, String, byte)"/>
        /// </summary>
        /// <param name="areaNo"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="endX"></param>
        /// <param name="endY"></param>
        /// <returns></returns>
        public ErrorCode ESCNDefineCropArea(byte areaNo, int startX, int startY, int endX, int endY)
        {
            // Crop coordinates here may use 0 to 65535, unlike SCNSetCroppingArea, which is
            // limited to 0 to 255.
            ErrorCode err = ErrorCode.SUCCESS;

            // Check range
            if (InvalidUShort(startX))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUShort(startY))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUShort(endX))
                return UpdateLastError(ErrorCode.ERR_PARAM);
            if (InvalidUShort(endY))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiESCNDefineCropArea(m_iHandle, areaNo, (ushort)startX, (ushort)startY, (ushort)endX, (ushort)endY);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function deletes or marks to delete an image file stored in the storage. 
        /// The type of the file can be specified.
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="fileIndex"></param>
        /// <param name="fileID"></param>
        /// <param name="imageTagData"></param>
        /// <returns></returns>
        public ErrorCode ESCNClearImage(ClearImageFlag flag, int fileIndex, string fileID, string imageTagData)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // The flag must fit in a byte.
            if (InvalidByte((int)flag))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiESCNClearImage(m_iHandle, (byte)flag, fileIndex, fileID, imageTagData);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies whether the length of an image is auto adjusted. <para>
        /// default: AutoSize.ESC_NA_OFF</para>
        /// </summary>
        /// <param name="autoSize"></param>
        /// <returns></returns>
        public ErrorCode ESCNSetAutoSize(AutoSize autoSize)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiESCNSetAutoSize(m_iHandle, (byte)autoSize);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies the size of a cut document in one-dot unit. <para>
        /// default: 2112</para>
        /// </summary>
        /// <param name="cutSize"></param>
        /// <returns></returns>
        public ErrorCode ESCNSetCutSize(int cutSize)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // cutSize must fit in 0 to 65535.
            if (InvalidUShort(cutSize))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiESCNSetCutSize(m_iHandle, (ushort)cutSize);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies the direction of an image in an amount of rotation.
        /// </summary>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public ErrorCode ESCNSetRotate(Rotate rotate)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiESCNSetRotate(m_iHandle, (byte)rotate);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies whether a skewed image is corrected.
        /// </summary>
        /// <param name="wAngle"></param>
        /// <returns></returns>
        public ErrorCode ESCNSetDeSkew(UInt16 wAngle)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiESCNSetDeSkew(m_iHandle, wAngle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function specifies the size of the document in one-dot unit. <para>
        /// default : Massive 2112 x 1094</para>
        /// </summary>
        /// <param name="documentWidth"></param>
        /// <param name="documentHeight"></param>
        /// <returns></returns>
        public ErrorCode ESCNSetDocumentSize(int documentWidth, int documentHeight)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            // Both dimensions must fit in 0 to 65535. Either one out of range refuses the call.
            if ((InvalidUShort(documentWidth)) || (InvalidUShort(documentHeight)))
                return UpdateLastError(ErrorCode.ERR_PARAM);

            try
            {
                err = LibWrapper.BiESCNSetDocumentSize(m_iHandle, (ushort)documentWidth, (ushort)documentHeight);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function stores an image file into the file system.
        /// </summary>
        /// <param name="fileIndex"></param>
        /// <param name="fileID"></param>
        /// <param name="imageTagData"></param>
        /// <param name="cropAreaID"></param>
        /// <returns></returns>
        public ErrorCode ESCNStoreImage(int fileIndex, string fileID, string imageTagData, byte cropAreaID)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            try
            {
                err = LibWrapper.BiESCNStoreImage(m_iHandle, fileIndex, fileID, imageTagData, cropAreaID);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function obtains the maximum number of cropped areas storable concurrently.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public ErrorCode ESCNGetMaxCropAreas(out int count)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            // 255 is returned only when the entry point is missing.
            Byte num = 255;
            try
            {
                err = LibWrapper.BiESCNGetMaxCropAreas(m_iHandle, out num);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            count = num;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function returns the number of images that are stored which there are 255 as the maximum number.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public ErrorCode ESCNGetRemainingImages(out int count)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            // 255 is returned only when the entry point is missing.
            Byte num = 255;
            try
            {
                err = LibWrapper.BiESCNGetRemainingImages(m_iHandle, out num);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            count = num;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the setting whether the length of an image is auto adjusted
        /// </summary>
        /// <param name="autoSize"></param>
        /// <returns></returns>
        public ErrorCode ESCNGetAutoSize(out AutoSize autoSize)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            byte bAuto = (byte)AutoSize.CROP_AUTOSIZE_ENABLE;

            try
            {
                err = LibWrapper.BiESCNGetAutoSize(m_iHandle, out bAuto);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            autoSize = (AutoSize)bAuto;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the size of the cut document in one-dot unit.
        /// </summary>
        /// <param name="cutSize"></param>
        /// <returns></returns>
        public ErrorCode ESCNGetCutSize(out int cutSize)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            UInt16 uiCutSize = 0;

            try
            {
                err = LibWrapper.BiESCNGetCutSize(m_iHandle, out uiCutSize);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            cutSize = uiCutSize;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the setting whether or not a skewed document is corrected.
        /// </summary>
        /// <param name="lpwAngle"></param>
        /// <returns></returns>
        public ErrorCode ESCNGetDeSkew(out UInt16 lpwAngle)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            UInt16 usAngle = 0;

            try
            {
                err = LibWrapper.BiESCNGetDeSkew(m_iHandle, out usAngle);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            lpwAngle = usAngle;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the size of the document in one-dot unit.
        /// </summary>
        /// <param name="documentWidth"></param>
        /// <param name="documentHeight"></param>
        /// <returns></returns>
        public ErrorCode ESCNGetDocumentSize(out int documentWidth, out int documentHeight)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            ushort xlen = 0;
            ushort ylen = 0;
            try
            {
                err = LibWrapper.BiESCNGetDocumentSize(m_iHandle, out xlen, out ylen);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            documentWidth = xlen;
            documentHeight = ylen;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function gets the direction of an image in an amount of rotation.
        /// </summary>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public ErrorCode ESCNGetRotate(out Rotate rotate)
        {
            ErrorCode err = ErrorCode.SUCCESS;

            byte bRotate = (byte)Rotate.CROP_ROTATE_DISABLE;

            try
            {
                err = LibWrapper.BiESCNGetRotate(m_iHandle, out bRotate);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            rotate = (Rotate)bRotate;

            return UpdateLastError(err);
        }

        /// <summary>
        /// This function retrieves a stored image.
        /// </summary>
        /// <param name="fileIndex"></param>
        /// <param name="fileID"></param>
        /// <param name="imageTagData"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public ErrorCode ESCNRetrieveImage(int fileIndex, string fileID, string imageTagData, out byte[] data)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            // This is a two-pass read. The first call, with an empty buffer, only obtains the
            // image size in captureSize, and its ErrorCode is overwritten by the second call's
            // result.
            Int32 captureSize = 0;
            data = null;
            try
            {
                // once get captureSize
                err = LibWrapper.BiESCNRetrieveImage(m_iHandle, fileIndex, fileID, imageTagData, ref captureSize, new byte[0]);

                // The buffer is allocated to the size reported by the first pass, and the second
                // call fills it.
                data = new byte[captureSize];
                err = LibWrapper.BiESCNRetrieveImage(m_iHandle, fileIndex, fileID, imageTagData, ref captureSize, data);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }

            return UpdateLastError(err);
        }
        /// <summary>
        /// This function retrieves a stored image.
        /// </summary>
        /// <param name="fileIndex"></param>
        /// <param name="fileID"></param>
        /// <param name="imageTagData"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public ErrorCode ESCNRetrieveImage(int fileIndex, string fileID, string imageTagData, out Image image)
        {
            ErrorCode err = ErrorCode.SUCCESS;
            byte[] data;
            MemoryStream ms = null;
            image = null;
            try
            {
                // When the inner call fails before allocating, data is null. The MemoryStream
                // constructor then throws, which lands in the general catch: image stays null and
                // the error already set is kept.
                err = ESCNRetrieveImage(fileIndex, fileID, imageTagData, out data);

                // convert byte stream to image; a Bitmap is created from the stream so that Tiff data can be read.
                ms = new MemoryStream(data, false);
                // On success the stream is deliberately left open, because a Bitmap built from a
                // stream needs that stream for the Bitmap's whole lifetime. It is closed only in
                // the failure path below.
                image = new Bitmap(ms);
            }
            catch (System.EntryPointNotFoundException)
            {
                err = ErrorCode.ERR_NOT_SUPPORT;
            }
            catch (Exception)
            {
                image = null;
                if (ms != null)
                {
                    ms.Close();
                }
                // A decoding failure becomes ERR_IMAGE_UNKNOWNFORMAT only when no earlier error
                // was recorded, so a driver error is never masked by the format error.
                if (err == ErrorCode.SUCCESS)
                {
                    err = ErrorCode.ERR_IMAGE_UNKNOWNFORMAT;
                }
            }

            return UpdateLastError(err);
        }
        #endregion
    }
}
