/*
 * Declares managed P/Invoke bindings to the native library EpsStmApiWrapper.dll, along with the
 * delegate types that the native side calls back through. Each method is a static extern with no
 * managed body, so a call goes straight to the native export that has the method's name, and no
 * state is kept on the managed side. BiOpenMonPrinter returns an Int32, which has the same type as
 * the handle parameter that comes first in most other signatures; BiCloseMonPrinter takes that
 * handle back. Most results arrive as ErrorCode values, marshaled from the native integer return.
 * Data returns through out and ref parameters, caller-sized byte arrays, or IntPtr blocks that the
 * caller allocates and lays out.
 */
using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver{
	/// <summary>
	/// Only static members are declared here, so there is no per-instance state to create, share or
	/// dispose of.
	/// </summary>
	internal class LibWrapper{
		/// <summary>
		/// Registered through BiSetStatusBackFunctionEx. No UnmanagedFunctionPointer attribute is
		/// present, so native code calls it with the platform's default convention, and the String
		/// argument is marshaled in from a native ANSI char pointer. The delegate instance must
		/// stay referenced from managed code for as long as native code may call it. The marshaler
		/// does not keep it alive, and a collected delegate leaves the native side holding a
		/// dangling function pointer.
		/// </summary>
		public delegate System.Int32 Callback(System.Int32 asb,System.String portName);
		/// <summary>
		/// Registered through BiEndEndorsementSetStatusBackFunction; it has the same shape as
		/// StartEndorsementCallback: a 32-bit transaction number and a port name.
		/// </summary>
		public delegate System.Int32 EndEndorsementCallback(System.Int32 dwTransactionNumber,System.String lpcPortName);
		/// <summary>
		/// Uses Int16 for both the argument and the return value, unlike the other callbacks. The
		/// native caller therefore has to expect a 16-bit result, which matches the Int16 that
		/// BiGetInkStatus reports.
		/// </summary>
		public delegate System.Int16 InkCallback(System.Int16 ink,System.String portName);
		/// <summary>
		/// Registered through BiStartEndorsementSetStatusBackFunction; the same lifetime rule as
		/// Callback applies to the instance passed in.
		/// </summary>
		public delegate System.Int32 StartEndorsementCallback(System.Int32 dwTransactionNumber,System.String lpcPortName);
		/// <summary>
		/// Registered through BiSCNMICRSetStatusBackFunction; each call carries the transaction
		/// number and two 16-bit status words together with the port name.
		/// </summary>
		public delegate System.Int32 StatusCallback(System.Int32 dwTransactionNumber, System.Int16 wMainStatus,System.Int16 wSubStatus,System.String lpcPortName);
		
		/// <summary>
		/// File name of the native library. Every DllImport attribute below repeats this name as a
		/// literal, and the loader resolves it through the normal DLL search order when the first
		/// bound method is called.
		/// </summary>
		private const string m_strLibrary = "EpsStmApiWrapper.dll";
		
		/// <summary>
		/// Returns a plain Int32 instead of ErrorCode, so callers read the raw number themselves;
		/// it is the value they later pass as the handle. pName is marshaled as an ANSI string
		/// because no CharSet is given.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern System.Int32 BiOpenMonPrinter(int nType, string pName);
		
		/// <summary>
		/// Takes the handle from BiOpenMonPrinter and returns only an ErrorCode; any delegates
		/// registered on that handle are still the caller's to keep referenced or release.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiCloseMonPrinter(System.Int32 nHandle);
		
		/// <summary>
		/// The FunctionPtr marshaling builds a native thunk for the delegate passed in. Storing the
		/// instance in a field and passing that same field keeps the thunk valid while it is
		/// registered.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiStartEndorsementSetStatusBackFunction(System.Int32 nHandle, [MarshalAs(UnmanagedType.FunctionPtr)] com.mivolix.bank.driver.LibWrapper.StartEndorsementCallback callback);
		
		/// <summary>
		/// Same registration pattern, taking the general Callback delegate.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetStatusBackFunctionEx(System.Int32 nHandle, [MarshalAs(UnmanagedType.FunctionPtr)] com.mivolix.bank.driver.LibWrapper.Callback callback);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiEndEndorsementSetStatusBackFunction(System.Int32 nHandle, [MarshalAs(UnmanagedType.FunctionPtr)] com.mivolix.bank.driver.LibWrapper.EndEndorsementCallback callback);
		
		/// <summary>
		/// Takes only the handle, so which registration is dropped is chosen by which cancel export
		/// is called, not by passing a delegate.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiCancelStatusBack(System.Int32 nHandle);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiStartEndorsementCancelStatusBack(System.Int32 nHandle);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiEndEndorsementCancelStatusBack(System.Int32 nHandle);
		
		/// <summary>
		/// Registers the four-argument StatusCallback; the delegate's Int16 status words must match
		/// the native signature exactly, or the stack arguments are misread.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNMICRSetStatusBackFunction(System.Int32 nHandle, [MarshalAs(UnmanagedType.FunctionPtr)] com.mivolix.bank.driver.LibWrapper.StatusCallback callback);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNMICRCancelStatusBack(System.Int32 nHandle);

		/// <summary>
		/// Registers InkCallback, whose 16-bit return differs from every other callback declared
		/// here.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetInkStatusBackFunctionEx(System.Int32 nHandle, [MarshalAs(UnmanagedType.FunctionPtr)] com.mivolix.bank.driver.LibWrapper.InkCallback callback);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiCancelInkStatusBack(System.Int32 nHandle);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiCancelError(System.Int32 nHandle);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiResetCounter(System.Int32 iHandle, System.Byte writeno);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiResetPrinter(System.Int32 nHandle);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNMICRCancelFunction(System.Int32 nHandle, System.UInt16 wEjectType);
		
		/// <summary>
		/// Declared internal rather than public. Since the class itself is internal, the difference
		/// has no effect outside this assembly. ptr must point to unmanaged memory laid out for the
		/// structure the native side expects, and it must stay valid for the whole call.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		internal static extern com.mivolix.bank.driver.ErrorCode BiSCNMICRFunction(System.Int32 iHandle, IntPtr ptr, System.UInt16 wFunction);
		
		/// <summary>
		/// Same argument shape as BiSCNMICRFunction: a handle, a caller-owned struct pointer and a
		/// 16-bit function selector.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNMICRFunctionContinuously(System.Int32 nHandle, System.IntPtr lpvStruct, System.UInt16 wFunction);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNMICRFunctionPostPrint(System.Int32 nHandle, System.IntPtr lpvStruct, System.UInt16 wFunction);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNDeleteCroppingArea(System.Int32 nHandle, System.Byte AreaNo);

		/// <summary>
		/// szFileName is passed as an ANSI string; ptBarcode points to caller-allocated memory that
		/// the native side fills, and the caller reads it back, for example with
		/// Marshal.PtrToStructure.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiDecodeBarcode(System.Int32 nHandle, string szFileName, IntPtr ptBarcode);

		/// <summary>
		/// A byte array is blittable, so the marshaler pins it and passes a pointer to its first
		/// element. uiBufferSize is sent separately and is never compared with the array's Length
		/// on the managed side.
		/// </summary>
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiDecodeBarcodeMemory(System.Int32 iHandle, System.Byte[] pbImageBuffer, uint uiBufferSize, IntPtr ptBarcode);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetBarcodeData(System.Int32 iHandle, System.UInt32 dwTransactionNumber, IntPtr ptBarcode);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetOcrABText(System.Int32 nHandle, uint dwTransactionNumber, System.Byte bImageSource, string szFileName, IntPtr ptOcrAB);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiInsertValidation(System.Int32 nHandle, int dwTimeout);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiBufferedPrint(System.Int32 nHandle, int dwFunction);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiPrintBarCode(System.Int32 nHandle, System.Byte[] pbyData, int dwDataLength, int dwSymbol, int dwTextPosition);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiPrintImage(System.Int32 nHandle, string pFileName);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiPrintMemoryImage(System.Int32 iHandle, System.Byte[] pbImageData, uint uiDataSize);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiRemoveValidation(System.Int32 nHandle, int dwTimeout);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiPrintCutSheet(System.Int32 nHandle, System.IntPtr lpvStruct, System.UInt16 usFunction);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiUpdateEndorseText(System.Int32 iHandle, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] System.IntPtr[] lpString, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] System.Int32[] dwAttribute, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] System.Int16[] wFont, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] System.Int16[] wFontSize);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiAutoCutRollPaper(System.Int32 nHandle, int nMethod);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiPrintMultipleToneImage(System.Int32 nHandle, System.Byte bKeyCode1,System.Byte bKeyCode2);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiClearTemplatePrintData(System.Int32 nHandle, System.UInt32 ulTransactionNumber);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiTemplatePrint(System.Int32 nHandle, int nFunction);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiInkHeadCleaning(System.Int32 nHandle);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiMICRCleaning(System.Int32 nHandle);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiOpenDrawer(System.Int32 nHandle, System.Byte byDrawer, System.Byte byPulse);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetTransactionNumber(System.Int32 nHandle, int dwTransactionNumber);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetTransactionNumberWithIncremental(System.Int32 nHandle, int dwTransactionNumber,int dwIncremental);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetWaterfallMode(System.Int32 nHandle, System.Byte bWaterfallMode);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetBehaviorToScnResult(System.Int32 nHandle, System.Byte bEject, System.Byte bStamp, System.Byte bNextCheck);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiLoadAPISettings(System.Int32 nHandle, string pszSettingFilePath);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetMonInterval(System.Int32 nHandle, System.UInt16 wNoPrnInterval, System.UInt16 wPrnInterval);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSelectScanUnit(System.Int32 nHandle, System.Byte bSelectUnit);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNEnable(System.Byte bStoreType);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSelectScanFace(System.Int32 nHandle, System.Byte bFace);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSetImageFormat(System.Int32 nHandle, System.Byte bFormat);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSetImageQuality(System.Int32 nHandle, System.Byte bColorDepth, sbyte bThreshold, System.Byte bColor, System.Byte bExOption );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSetImageTypeOption(System.Int32 nHandle, uint ulOption );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSetScanArea(System.Int32 nHandle, System.Byte bStartX, System.Byte bStartY, System.Byte bEndX, System.Byte bEndY );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSelectErrorEjectAtContinuously(System.Int32 nHandle, int dwError, int dwSetting);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetNumberOfDocuments(System.Int32 nHandle, System.Byte bNumber);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetOcrABAreaOrigin(System.Int32 nHandle, System.Byte bOrigin);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSelectScanImage(System.Int32 nHandle, System.Byte ucImage);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSetCroppingArea(System.Int32 nHandle, System.Byte bAreaNo, System.Byte bStartX, System.Byte bStartY, System.Byte bEndX, System.Byte bEndY );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNDefineCropArea(System.Int32 nHandle, System.Byte bCropAreaID, System.UInt16 wStartX,System.UInt16 wStartY, System.UInt16 wEndX, System.UInt16 wEndY);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNClearImage(System.Int32 nHandle, System.Byte bFlag, int dwFileIndex, string pFileID, string pImageTagData);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNStoreImage(System.Int32 nHandle, int dwFileIndex, string pFileID, string pImageTagData, System.Byte bCropAreaID);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNSetAutoSize(System.Int32 nHandle, System.Byte bCapAutoSize);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNSetCutSize(System.Int32 nHandle, System.UInt16 wCutSize);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNSetDeSkew(System.Int32 nHandle, System.UInt16 wAngle);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNSetDocumentSize(System.Int32 nHandle, System.UInt16 wDocumentWidth, System.UInt16 wDocumentHeight);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNSetRotate(System.Int32 nHandle, System.Byte bCapRotate);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNSetImageAdjustment(System.Int32 nHandle, int nBrightness, int nContrast, uint ulGamma );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPrintStation(System.Int32 nHandle, System.UInt16 wStation);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetEndorseDirection(System.Int32 nHandle, System.Byte bDirection);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPrintAlignment(System.Int32 nHandle, int dwAlignment );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPrintControl(System.Int32 nHandle, System.Byte bSpeed, System.Byte bDirection);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPrintPosition(System.Int32 nHandle, System.UInt16 wHorizontal, System.UInt16 wVertical);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPrintSize(System.Int32 nHandle, System.UInt16 wWidth, System.UInt16 wHeight);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPrintCutSheetSettings(System.Int32 nHandle, System.Byte ucNumber, System.Byte ucScan);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPrintImageMethod(System.Int32 nHandle, int nMethod);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiLoadTemplatePrintArea(System.Int32 nHandle, string pszFilePath, out int pnLoadNum);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetTemplatePrintArea(System.Int32 nHandle, int nAreaSelectMode, string pszAreaName, IntPtr pstInfo, System.UInt32 ulTransactionNumber);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiMICRSelectDataHandling(System.Int32 nHandle, System.Byte StringSelect, System.Byte detailSelect, System.Byte errorSelect );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiMICRClearSpaces(System.Int32 nHandle, System.Byte bClearSpace );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetPaperThickness(System.Int32 nHandle, System.UInt16 wThreshold );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiRingBuzzer(System.Int32 nHandle, System.Byte bTone, System.Byte bCount, System.UInt16 wOnTime, System.UInt16 wOffTime );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSelectJamDetect(System.Int32 nHandle, int dwJamDetect);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetCounter(System.Int32 iHandle, System.Byte readno, out int readcounter);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetOfflineCode(System.Int32 nHandle, System.Byte[] offlinecode);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetOfflineCodeByIndex(System.Int32 nHandle, int nIndex, out System.Byte lpbOfflinecode);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetType(System.Int32 iHandle, out System.Byte typeid, out System.Byte font, out System.Byte exrom, out System.Byte euspecial);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetTransactionNumber(System.Int32 nHandle, out int lpdwTransactionNumber );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetVersion(System.Int32 nDriverType, System.Int32 nType, System.IntPtr lpVersion );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetRealStatus(System.Int32 nHandle, out int lpStatus );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetStatus(System.Int32 nHandle, out int lpStatus );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNGetClumpStatus(System.Int32 iHandle, out System.Byte pStatus );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNGetImageFormat(System.Int32 iHandle, out System.Byte pFormat );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNGetImageQuality(System.Int32 iHandle, out System.Byte pColorDepth, out sbyte pThreshold, out System.Byte pColor, out System.Byte pExOption );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNGetImageTypeOption(System.Int32 nHandle, out uint pulOption );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNGetScanArea(System.Int32 iHandle, out System.Byte pStartX, out System.Byte pStartY, out System.Byte pEndX, out System.Byte pEndY );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNGetMaxCropAreas(System.Int32 iHandle, out System.Byte pMaxCropAreas );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNGetRemainingImages(System.Int32 iHandle, out System.Byte pRemainingImages );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNGetAutoSize(System.Int32 iHandle, out System.Byte pCapAutoSize );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNGetCutSize(System.Int32 nHandle, out System.UInt16 pCutSize );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNGetDeSkew(System.Int32 nHandle, out System.UInt16 lpwAngle );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNGetDocumentSize(System.Int32 nHandle, out System.UInt16 pDocumentWidth, out System.UInt16 pDocumentHeight );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNGetRotate(System.Int32 iHandle, out System.Byte pCapRotate );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiESCNRetrieveImage(System.Int32 iHandle, int dwFileIndex, string pFileID, string pImageTagData , ref int pImageSize, System.Byte[] pImageData );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetIqaResult(System.Int32 iHandle, System.UInt32 dwTransactionNumber, IntPtr ptResult);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetScanImage(System.Int32 nHandle, int dwTransactionNumber, IntPtr ptScan );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrnCapability(System.Int32 iHandle,System.Byte prnID, ref System.Byte pBuffSize, System.Byte[] pBuff );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetInkStatus(System.Int32 iHandle, out System.Int16 Status );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrintStation(System.Int32 nHandle, out System.UInt16 lpwStation );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrintAlignment(System.Int32 nHandle, out int lpdwAlignment );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrintControl(System.Int32 iHandle, out System.Byte lpbSpeed, out System.Byte lpbDirection );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrintPosition(System.Int32 nHandle, out System.UInt16 lpwHorizontal, out System.UInt16 lpwVertical );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrintSize(System.Int32 nHandle, out System.UInt16 lpwWidth, out System.UInt16 lpwHeight );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrintCutSheetSettings(System.Int32 nHandle, out System.Byte pucNumber, out System.Byte pucScan);

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNGetCroppingArea(System.Int32 iHandle, ref System.UInt16 pBuffSize, System.Byte[] pBuff  );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetPrintImageMethod(System.Int32 nHandle, out int pnMethod);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNGetImageAdjustment(System.Int32 nHandle, out int pnBrightness, out int pnContrast, out System.UInt32 pulGamma );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiMICRGetStatus(System.Int32 iHandle, out System.Byte pStatus );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiGetMicrText(System.Int32 nHandle, int dwTransactionNumber, IntPtr ptMicr );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSetConfigure(System.Int32 nHandle, System.UInt32 ulConfigID, System.UInt32 ulConfigType );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNPrintText(System.Int32 nHandle, System.UInt32 ulTransactionNumber, string szText, IntPtr pDecorate );

		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSCNPrintMemoryImage(System.Int32 iHandle, System.UInt32 ulTransactionNumber, System.Byte[] pbImageData, uint uiDataSize );
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiDeviceIO(System.Int32 iHandle, System.Int32 writeLen, System.Byte[] writeCmd, ref System.Int32 readLen , System.Byte[] readBuff, System.Int32 timeout, System.Boolean nullTerminate ,System.Byte option);
        
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiDirectIOEx(System.Int32 nHandle, System.Int32 writeLen, System.Byte[] writeCmd, ref System.Int32 readLen , System.Byte[] readBuff, System.Int32 timeout, System.Boolean nullTerminate ,System.Byte option);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiDirectSendRead(System.Int32 iHandle, string lpcCmdName, string lpcReadName, ref System.Int32 lpdwLength, System.Byte[] lpbReadBuf, System.Int32 dwTimeout, System.Boolean blNullTerminate);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiSendDataFile(System.Int32 nHandle, string lpcFileName);
		
		[DllImport("EpsStmApiWrapper.dll")]
		public static extern com.mivolix.bank.driver.ErrorCode BiPrintTextAtDotNet(System.Int32 nHandle, System.String szText, System.IntPtr ptDecorate );

    }
}
