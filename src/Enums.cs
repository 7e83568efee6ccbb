/*
 * Declares the integer-backed enumerations this driver layer uses as named constants for open
 * modes, result codes, and print, scan, MICR/OCR, barcode, buzzer and eject settings; the file
 * holds no methods or state. Several enums give two or more names to one value, so comparisons
 * treat those names as equal and ToString returns only one of them. Some enums start at 1 or
 * above, so default(T), which is always 0, is an unnamed value for them. Casting an int that
 * matches no member still succeeds and yields an unnamed value, so Enum.IsDefined is the way to
 * check whether a raw number is listed.
 */
using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// OpenType starts at 1, so an unset field of this type holds 0, which matches no member.
    /// </summary>
    public enum OpenType
    {
        TYPE_PORT = 1,
        TYPE_PRINTER = 2,
        TYPE_SPECIFIC_PORT = 3
    };

    /// <summary>
    /// SUCCESS is the only non-negative member; every failure is negative. The codes fall in bands:
    /// -10 to -480, mostly in steps of 10 with gaps such as -360, -380, -390 and -410; then -1000
    /// to -1200, -2000 to -2040, and -9999. Casting an unlisted int such as -365 gives an unnamed
    /// ErrorCode without throwing.
    /// </summary>
    public enum ErrorCode
    {
        SUCCESS = 0,
        ERR_TYPE = -10,
        ERR_OPENED = -20,
        ERR_NO_PRINTER = -30,
        ERR_NO_TARGET = -40,
        ERR_NO_MEMORY = -50,
        ERR_HANDLE = -60,
        ERR_TIMEOUT = -70,
        ERR_ACCESS = -80,
        ERR_PARAM = -90,
        ERR_NOT_SUPPORT = -100,
        ERR_OFFLINE = -110,
        ERR_NOT_MIVOLIX = -120,
        ERR_WITHOUT_CB = -130,
        ERR_BUFFER_OVER_FLOW = -140,
        ERR_REGISTRY = -150,
        ERR_ENABLE = -160,
        ERR_DISK_FULL = -170,
        ERR_NO_IMAGE = -180,
        ERR_ENTRY_OVER = -190,
        ERR_CROPAREAID = -200,
        ERR_EXIST = -210,
        ERR_NOT_FOUND = -220,
        ERR_IMAGE_FILEOPEN = -230,
        ERR_IMAGE_UNKNOWNFORMAT = -240,
        ERR_IMAGE_FAILED = -250,
        ERR_WORKAREA_NO_MEMORY = -260,
        ERR_WORKAREA_UNKNOWNFORMAT = -270,
        ERR_WORKAREA_FAILED = -280,
        ERR_IMAGE_FILEREAD = -290,
        ERR_PAPERINSERT_TIMEOUT = -300,
        ERR_EXEC_FUNCTION = -310,
        ERR_EXEC_MICR = -320,
        ERR_EXEC_SCAN = -330,
        ERR_SS_NOT_EXIST = -340,
        ERR_SPL_NOT_EXIST = -350,
        ERR_SPL_PAUSED = -370,
        ERR_RESET = -400,
        ERR_THREAD = -420,
        ERR_ABORT = -430,
        ERR_MICR = -440,
        ERR_SCAN = -450,
        ERR_LINE_OVERFLOW = -460,
        ERR_NOT_EXEC = -470,
        ERR_DATA_INVALID = -480,
        /// <summary>
        /// The second band opens here, jumping from -480 to -1000.
        /// </summary>
        ERR_SIZE = -1000,
        ERR_PAPER_PILED = -1010,
        ERR_PAPER_JAM = -1020,
        ERR_COVER_OPEN = -1030,
        ERR_MICR_NODATA = -1040,
        ERR_MICR_BADDATA = -1050,
        ERR_MICR_PARSE = -1060,
        ERR_MICR_NOISE = -1070,
        ERR_SCN_COMPRESS = -1080,
        ERR_PAPER_EXIST = -1090,
        ERR_PAPER_INSERT = -1100,
        ERR_LESS_CHECKS = -1110,
        ERR_SCN_IQA = -1120,
        ERR_BARCODE_NODATA = -1130,
        ERR_UNLOCKED = -1140,
        ERR_NET_CONNECTED = -1150,
        ERR_MSRW_NODATA = -1160,
        ERR_IMAGE_FILEREMOVE = -1170,
        ERR_PRINT_DATA_LENGTH_EXCEED = -1180,
        ERR_PRINT_DATA_UNRECEIVE = -1190,
        ERR_INK_STATUS = -1200,
        /// <summary>
        /// This band steps by 10 from -2000 to -2040.
        /// </summary>
        ERR_EXEC_SCAN_CHECK_CONTINUOUS = -2000,
        ERR_EXEC_SCAN_CHECK_ONEBYONE = -2010,
        ERR_EXEC_SCAN_IDCARD = -2020,
        ERR_EXEC_PRINT_ROLLPAPER = -2030,
        ERR_EXEC_PRINT_VALIDATION = -2040,
        /// <summary>
        /// At -9999 this code lies below every other band, so a test such as code &lt;= -2000 also
        /// matches it.
        /// </summary>
        ERR_UNKNOWN = -9999
    };

    /// <summary>
    /// PrintBuffer numbers buffering, exec and clear as 1, 2 and 3, while TemplatePrintMode numbers
    /// the same three steps 0, 1 and 2. A cast between the two therefore shifts the meaning by one:
    /// (TemplatePrintMode)MF_PRT_BUFFERING is TEMPLATEPRINT_EXEC.
    /// </summary>
    public enum PrintBuffer
    {
        MF_PRT_BUFFERING = 1,
        MF_PRT_EXEC = 2,
        MF_PRT_CLEAR = 3
    };

    public enum TemplatePrintMode
    {
        TEMPLATEPRINT_BUFFERING = 0,
        TEMPLATEPRINT_EXEC = 1,
        TEMPLATEPRINT_CLEAR = 2,
        /// <summary>
        /// This mode has no counterpart in PrintBuffer.
        /// </summary>
        TEMPLATEPRINT_EXEC_NOCLEAR = 3
    };

    public enum Storage
    {
        CROP_STORE_MEMORY = 0,
        CROP_STORE_FILE = 1
    };

    /// <summary>
    /// ENABLE is declared before DISABLE, but only the values count. Enable is 1 and disable is 0,
    /// the same as in RemoveSpace and MfSpeceHandling.
    /// </summary>
    public enum Rotate
    {
        CROP_ROTATE_ENABLE = 1,
        CROP_ROTATE_DISABLE = 0
    };

    public enum RemoveSpace
    {
        CLEAR_SPACE_DISABLE = 0,
        CLEAR_SPACE_ENABLE = 1
    };

    public enum PrintImageType
    {
        PRINTIMAGEMETHOD_BW = 0,
        PRINTIMAGEMETHOD_MULTITONE = 1
    };

    /// <summary>
    /// MEASURE_MM is 0, so an ImageMeasure that is never set already means millimetres.
    /// </summary>
    public enum ImageMeasure
    {
        MEASURE_MM = 0, //(default)
        MEASURE_INCH_01 = 1
    };

    /// <summary>
    /// MfDirection counts 1 to 4. MfBarcodeDirection uses the same four directions at the same
    /// values and adds ALL at 0, so a cast carries the four directions across unchanged.
    /// </summary>
    public enum MfDirection
    {
        MF_OCR_LEFTRIGHT = 0x01, /*Right directionO*/
        MF_OCR_TOPBOTTOM = 0x02, /*Lower directionO*/
        MF_OCR_RIGHTLEFT = 0x03, /*Left directionO*/
        MF_OCR_BOTTOMTOP = 0x04  /*Upper directionO*/
    };

    /// <summary>
    /// The corners take the same 0 to 3 order as in MfBarcodeOrigin.
    /// </summary>
    public enum OcrOrigin
    {
        OCR_ORIGIN_TOP_LEFT = 0, //(default)
        OCR_ORIGIN_BOTTOM_LEFT = 1,
        OCR_ORIGIN_TOP_RIGHT = 2,
        OCR_ORIGIN_BOTTOM_RIGHT = 3
    };

    /// <summary>
    /// The transaction-number source is 0, so it is what an unset field selects.
    /// </summary>
    public enum OcrImageSource
    {
        OCR_SOURCE_TRANSACTION_NUMBER = 0, //(default)
        OCR_SOURCE_IMAGE_FILE = 1
    };

    public enum MfSpeceHandling
    {
        OCR_SPACE_ENABLE = 1,
        OCR_SPACE_DISABLE = 0
    };

    /// <summary>
    /// Each OCR-B code is its OCR-A code plus 0x10: 0x01 becomes 0x11, 0x0b becomes 0x1b, and 0x21
    /// becomes 0x31.
    /// </summary>
    public enum MfOcrType
    {
        MF_OCR_FONT_OCRA_NUM = 0x01,           /* OCR-A(Num)                            */
        MF_OCR_FONT_OCRA_ALPHA = 0x02,           /* OCR-A(Alpha)                          */
        MF_OCR_FONT_OCRA_ALPHANUM = 0x03,           /* OCR-A(AlphaNum)                       */
        MF_OCR_FONT_OCRA_ALPHANUM_WOOH = 0x07,           /* OCR-A(woOH) (MICR use 0x07)           */
        MF_OCR_FONT_OCRA_ALPHANUM_WOZERO = 0x0b,           /* OCR-A(woZERO) (MICR use 0x0B)         */
        MF_OCR_FONT_OCRB_NUM = 0x11,           /* OCR-B(Num)                            */
        MF_OCR_FONT_OCRB_ALPHA = 0x12,           /* OCR-B(Alpha)                          */
        MF_OCR_FONT_OCRB_ALPHANUM = 0x13,           /* OCR-B(AlphaNum)                       */
        MF_OCR_FONT_OCRB_ALPHANUM_WOOH = 0x17,           /* OCR-B(woOH) (MICR use 0x17)           */
        MF_OCR_FONT_OCRB_ALPHANUM_WOZERO = 0x1b,           /* OCR-B(woZERO) (MICR use 0x1B)         */
        MF_OCR_FONT_OCRA_SYMNUM = 0x21,           /* OCR-A(Symbol+Num) MICR use 0x23 or 0x27*/
        MF_OCR_FONT_OCRB_SYMNUM = 0x31            /* OCR-B(Symbol+Num) MICR use 0x33 or 0x37*/
    };

    /// <summary>
    /// All four members equal 0xFFFF, so they are one value under four names. Comparing with any of
    /// them matches all four, and ToString on that value returns only one name. default(MfOcrArea)
    /// is 0, not 0xFFFF.
    /// </summary>
    public enum MfOcrArea
    {
        OCR_AREA_RIGHT = 0xFFFF,  //(default)
        OCR_AREA_BOTTOM = 0xFFFF,  //(default)
        OCR_AREA_TOP = 0xFFFF,  //(default)
        OCR_AREA_LEFT = 0xFFFF   //(default)
    };

    /// <summary>
    /// Parameter codes are grouped by their high hex digit: set is 0x1_, clear is 0x2_ and
    /// get-default is 0x3_. The low digit names the parameter block. A clear code is therefore its
    /// set code plus 0x10, and a get code is the set code plus 0x20; for MICR the codes are 0x11,
    /// 0x21 and 0x31.
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// The values 0 to 4 lie outside the set/clear/get pattern above.
        /// </summary>
        MF_EXEC = 0, 	  /* Normal process */
        MF_CONTINUE = 1, /* Continue scanning */
        MF_MICR_RETRANS = 2, /* Retransfer Bitmap */
        MF_SCAN_FRONT_RETRANS = 3,
        MF_SCAN_BACK_RETRANS = 4,
        MF_SET_BASE_PARAM = 0x10, /* Set the base parameters */
        MF_SET_MICR_PARAM = 0x11, /*Set MICR parameter */
        /// <summary>
        /// SCAN_FRONT, SCAN and SCAN_NOPRINTAREA share 0x12, and SCAN_BACK and SCAN_PRINTAREA share
        /// 0x13, so each group is one request. The same aliasing repeats at 0x22, 0x23, 0x32 and
        /// 0x33, and BARCODE matches BARCODE_FRONT at 0x17, 0x27 and 0x37.
        /// </summary>
        MF_SET_SCAN_FRONT_PARAM = 0x12,
        MF_SET_SCAN_PARAM = 0x12,
        MF_SET_SCAN_NOPRINTAREA_PARAM = 0x12,
        MF_SET_SCAN_BACK_PARAM = 0x13,
        MF_SET_SCAN_PRINTAREA_PARAM = 0x13,
        MF_SET_PRINT_PARAM = 0x14,
        MF_SET_PROCESS_PARAM = 0x15,
        MF_SET_IQA_PARAM = 0x16,
        MF_SET_BARCODE_FRONT_PARAM 	= 0x17,
        MF_SET_BARCODE_PARAM 		= 0x17,
        MF_SET_BARCODE_BACK_PARAM 	= 0x18,
        MF_CLEAR_BASE_PARAM = 0x20, /* Clear the BASE parameters */
        MF_CLEAR_MICR_PARAM = 0x21, /* Clear MICR parameters */
        MF_CLEAR_SCAN_FRONT_PARAM = 0x22,
        MF_CLEAR_SCAN_PARAM = 0x22,
        MF_CLEAR_SCAN_NOPRINTAREA_PARAM = 0x22,
        MF_CLEAR_SCAN_BACK_PARAM = 0x23,
        MF_CLEAR_SCAN_PRINTAREA_PARAM = 0x23,
        MF_CLEAR_PRINT_PARAM = 0x24,
        MF_CLEAR_PROCESS_PARAM = 0x25,
        MF_CLEAR_IQA_PARAM = 0x26,
        MF_CLEAR_BARCODE_FRONT_PARAM = 0x27,
        MF_CLEAR_BARCODE_PARAM = 0x27,
        MF_CLEAR_BARCODE_BACK_PARAM = 0x28,
        MF_GET_BASE_DEFAULT = 0x30,/* Get BASE parameter */
        MF_GET_MICR_DEFAULT = 0x31,/* Get MICR parameter */
        MF_GET_SCAN_FRONT_DEFAULT = 0x32,
        MF_GET_SCAN_DEFAULT = 0x32,
        MF_GET_SCAN_NOPRINTAREA_DEFAULT = 0x32,
        MF_GET_SCAN_BACK_DEFAULT = 0x33,
        MF_GET_SCAN_PRINTAREA_DEFAULT = 0x33,
        MF_GET_PRINT_DEFAULT = 0x34,/* Get PRINT parameter */
        MF_GET_PROCESS_DEFAULT = 0x35,/* Get PROCESS parameter */
        MF_GET_IQA_DEFAULT = 0x36,/* Get IQA parameter */
        MF_GET_BARCODE_FRONT_DEFAULT = 0x37,
        MF_GET_BARCODE_DEFAULT = 0x37,
        MF_GET_BARCODE_BACK_DEFAULT = 0x38
    };

    /// <summary>
    /// The values run from 200 to 205 in the order listed, and the error state stands apart at 299.
    /// </summary>
    public enum MainStatus
    {
        MF_FUNCTION_START = 200,
        MF_CHECKPAPER_PROCESS_START = 201,
        MF_DATARECEIVE_START = 202,
        MF_DATARECEIVE_DONE = 203,
        MF_CHECKPAPER_PROCESS_DONE = 204,
        MF_FUNCTION_DONE = 205,
        MF_ERROR_OCCURED = 299
    };

    public enum WaterfallMode
    {
        WATERFALL_MODE_DISABLE = 0x00,
        WATERFALL_MODE_STANDARD = 0x01,
        WATERFALL_MODE_INHERIT_POCKET = 0x02
    };

    /// <summary>
    /// NVMemory uses 0x30 and 0x31, while MfNVMemory uses 0x00 and 0x01 for its two settings, so a
    /// cast between them does not keep the meaning.
    /// </summary>
    public enum NVMemory
    {
        EPS_BI_SCN_NVMEMORY_NOTSAVE = 0x30,
        EPS_BI_SCN_NVMEMORY_SAVE = 0x31
    };

    public enum MfNVMemory
    {
        MF_BASE_NVMEMORY_NOT_USE = 0x00,
        MF_BASE_NVMEMORY_USE = 0x01
    };

    /// <summary>
    /// MF_MICR_USE_BOTH, 0x03, is the bitwise OR of USE_MICR (0x01) and USE_OCR (0x02).
    /// </summary>
    public enum MfMicrType
    {
        MF_MICR_USE_MICR = 0x01,
        MF_MICR_USE_OCR = 0x02,
        MF_MICR_USE_BOTH = 0x03
    };

    public enum MfStamp
	{
	    MF_STAMP_DISABLE = 0x00, /* Invalid the stamp */
	    MF_STAMP_ENABLE = 0x01  /* Effective the stamp */
	};

    public enum MfIqaTest
    {
        MF_IQA_TEST_DISABLE = 0x00, /* Invalid the IQA test */
        MF_IQA_TEST_ENABLE = 0x01  /* Effective the IQA test */
    };

    public enum MfIqaTestImage
    {
        MF_IQA_TESTIMAGE_BY_STRUCTURE = 0x00, /* Test image validated in Structure*/
        MF_IQA_TESTIMAGE_BY_FUNCTION  = 0x01  /* Test image validated in function */
    };

    public enum MfErrorSelect
    {
        MF_ERROR_SELECT_NODETECT = 0x00, /* Error is not detected.       */
        MF_ERROR_SELECT_DETECT = 0x01  /* Error is detected.           */
    };

    /// <summary>
    /// IQARESULT_NOT_TESTED is 0, so a result field that was never filled in reads as not tested.
    /// </summary>
    public enum MfIqaResultValue
    {
        IQARESULT_NOT_TESTED = 0x00, /* IQA not tested     */
        IQARESULT_PASS       = 0x01, /*Test passed         */
        IQARESULT_NOT_PASS   = 0x02  /*Not passed the test*/
    } ;

    /// <summary>
    /// MF_NEARFULL_PERMIT (0x03) equals MAIN (0x01) | SUB (0x02). A mask test such as (v &amp;
    /// MF_NEARFULL_MAIN_PERMIT) != 0 is therefore true for both MAIN and PERMIT.
    /// </summary>
    public enum MfNearFullSelect
    {
        MF_NEARFULL_NOT_PERMIT = 0x00, /* Ejected paper in the main pocket is not permit for near full detection */
        MF_NEARFULL_MAIN_PERMIT = 0x01, /* Ejected paper in the main pocket is permit for near full detection */
        MF_NEARFULL_SUB_PERMIT = 0x02, /* Ejected paper in the sub pocket is permit for near full detection */
        MF_NEARFULL_PERMIT = 0x03  /* Ejected paper in both pocket are permit for near full detection */
    };

    public enum MfCancel
	{
	    MF_CANCEL_DISABLE = 0x00,
	    MF_CANCEL_ENABLE = 0x01
	};

    public enum MfMicrFont
    {
        MF_MICR_FONT_E13B = 0x00, /*Micr E13B*/
        MF_MICR_FONT_CMC7 = 0x01 /*Micr CMC7*/
    };

    public enum ScanSide
    {
        MF_SCAN_FACE_FRONT = 0x00,/*Image file name of FRONT.*/
        MF_SCAN_FACE_BACK = 0x01  /*Image file name of BACK.*/
    };

    /// <summary>
    /// VERSION_TYPE_MICR and VERSION_TYPE_MICR_E13B are both 0x03. VERSION_TYPE_MICR_CMC7,
    /// 0x00010003, keeps 0x0003 in its low 16 bits and adds 0x0001 in the upper 16. Code that reads
    /// only the low word therefore sees it as MICR.
    /// </summary>
    public enum VersionType
    {
        VERSION_TYPE_DRIVER = 0x01,
        VERSION_TYPE_USB = 0x02,
        VERSION_TYPE_MICR = 0x03,
        VERSION_TYPE_MICR_E13B = 0x03,
        VERSION_TYPE_MICR_CMC7 = 0x00010003,
        VERSION_TYPE_OCR = 0x04,
        VERSION_TYPE_IMAGE = 0x05,
        VERSION_TYPE_IQA = 0x06,
        VERSION_TYPE_BARCODE = 0x07,
        VERSION_TYPE_PH = 0x11,
        VERSION_TYPE_MICR_PARSING = 0x12,
        VERSION_TYPE_BMPTORASTER = 0x14
    };

    public enum MfResult
	{
	    MF_RESULT_NONE = 0x00,
	    MF_RESULT_PARTIAL = 0x01
    };
    public enum FontType
    {
        MF_PRINT_FONT_A = 0x01,		/*Font type A*/
        MF_PRINT_FONT_B = 0x02,		/*Font type B*/
        MF_PRINT_SYSTEMFONT = 0x03
    };

    /// <summary>
    /// The high hex digit holds the width and the low digit holds the height, matching the names:
    /// 0x21 is width 2, height 1.
    /// </summary>
    public enum FontScale
    {
        MF_PRINT_FONT_W1_H1 = 0x11,
        MF_PRINT_FONT_W1_H2 = 0x12,
        MF_PRINT_FONT_W2_H1 = 0x21,
        MF_PRINT_FONT_W2_H2 = 0x22
    };

    /// <summary>
    /// The colours sit at 0x100 and above, outside the byte range that FontScale and UnderlineType
    /// use. MF_PRINT_MIXED (0x300) is BLACK (0x100) | COLOR (0x200). 1ST_COLOR and 2ND_COLOR are
    /// aliases of BLACK and COLOR.
    /// </summary>
    public enum PrintColor
    {
        MF_PRINT_DEFAULT  = 0x000,
        MF_PRINT_BLACK    = 0x100,
        MF_PRINT_1ST_COLOR= 0x100,	 /* Scarlet font */
        MF_PRINT_COLOR    = 0x200,	 /* the 2nd color font */
        MF_PRINT_2ND_COLOR= 0x200,	 /* the 2nd color font */
        MF_PRINT_MIXED    = 0x300  /* Scarlet and the 2nd color font */
    };

    public enum UnderlineType
    {
        MF_PRINT_NO_UNDERLINE = 0x00,
        MF_PRINT_UNDERLINE_1 = 0x10, /*Thin line*/
        MF_PRINT_UNDERLINE_2 = 0x20  /*Thick line*/
    };

    public enum JamDetect
    {
        EPS_BI_JAM_DETECT_USE_UPPER_LEFT_SENSOR = 0,
        EPS_BI_JAM_DETECT_NOT_USE_UPPER_LEFT_SENSOR = 1
    };

    /// <summary>
    /// Each value times 100 gives the percentage in its comment; for example, EPS_BI_PLUSE_300 is
    /// 3. The values start at 1, so 0 is not a member.
    /// </summary>
    public enum OpenPulse
    {
        EPS_BI_PLUSE_100 = 1,/* 100% */
        EPS_BI_PLUSE_200 = 2,/* 200% */
        EPS_BI_PLUSE_300 = 3,/* 300% */
        EPS_BI_PLUSE_400 = 4,/* 400% */
        EPS_BI_PLUSE_500 = 5,/* 500% */
        EPS_BI_PLUSE_600 = 6,/* 600% */
        EPS_BI_PLUSE_700 = 7,/* 700% */
        EPS_BI_PLUSE_800 = 8 /* 800% */
    };
    /// <summary>
    /// The explicit int base is the same as the default. The values run from 49 to 53 in a row, so
    /// 0 is not a member.
    /// </summary>
    public enum ExOption : int
    {
        EPS_BI_SCN_MANUAL = 49,/* Manual setup */
        EPS_BI_SCN_SHARP = 50,/* Sharp method Image quality is FINE, low brightness*/
        EPS_BI_SCN_SHARP_CUSTOM = 51,/* Sharp method Personal set value */
        EPS_BI_SCN_SHARP_CUSTOM2 = 52,	/* Sharp method 2nd_Edge special value */
        EPS_BI_SCN_SHARP_CUSTOM3 = 53	/* Sharp method 3rd_Clear paper fiber */
    };

    /// <summary>
    /// The numeric value equals the dpi, so (int)MF_SCAN_DPI_240 is 240. Zero stands for the
    /// default rather than a resolution.
    /// </summary>
    public enum MfScanDpi
    {
        MF_SCAN_DPI_DEFAULT = 0, /*Using the default*/
        MF_SCAN_DPI_100 = 100, /*100dpi*/
        MF_SCAN_DPI_120 = 120, /*120dpi*/
        MF_SCAN_DPI_200 = 200, /*200dpi*/
        MF_SCAN_DPI_240 = 240, /*240dpi*/
        MF_SCAN_DPI_300 = 300, /*300dpi*/
        MF_SCAN_DPI_600 = 600 /*600dpi*/
    };

    public enum ScanUnit
    {
        EPS_BI_SCN_UNIT_CHECKPAPER = 0x30,	/* Check sheet length setting */
        EPS_BI_SCN_UNIT_CARD = 0x31	/* Card long setting */
    };

    public enum PrintSpeed
    {
        MF_PRINT_SPEED_NORMAL = 0x00,	/* Normal print */
        MF_PRINT_SPEED_HIGH = 0x01,	/* High-speed printing*/
        MF_PRINT_SPEED_ECONOMY = 0x02	/* Economy print */
    };

    /// <summary>
    /// Each value from 0x01 to 0x20 is a single bit, so stations can be ORed into one int.
    /// E_ENDORSEMENT and E_ENDORSEMENT_BACK share bit 0x04. The enum has no [Flags] attribute, so
    /// ToString on a combination such as 0x03 prints "3" rather than names.
    /// </summary>
    public enum PrintingStation
    {
        MF_ST_NONE = 0x00,
        MF_ST_ROLLPAPER = 0x01,
        MF_ST_VALIDATION = 0x02,
        MF_ST_E_ENDORSEMENT = 0x04,
        MF_ST_E_ENDORSEMENT_BACK = 0x04,
        MF_ST_E_ENDORSEMENT_FRONT = 0x08,
        MF_ST_PHYSICAL_ENDORSEMENT = 0x10,
        MF_ST_FEEDER = 0x20
    };

    public enum PrintDirection
    {
        MF_PRINT_DIRECTION_DOUBLE = 0x00, /*Two direction printing */
        MF_PRINT_DIRECTION_SINGLE = 0x01 /*One direction printing */
    };

    /// <summary>
    /// Each member is a single bit from 1 to 512, so several symbologies can be ORed into one mask.
    /// No member has the value 128 or 256.
    /// </summary>
    public enum MfBarcodeSymbol
    {
        MF_BARCODE_SYMBOL_CODABAR = 1,
        MF_BARCODE_SYMBOL_CODE128 = 2,
        MF_BARCODE_SYMBOL_CODE39 = 4,
        MF_BARCODE_SYMBOL_ITF = 8,
        MF_BARCODE_SYMBOL_EAN_JAN = 16,
        MF_BARCODE_SYMBOL_UPC_A = 32,
        MF_BARCODE_SYMBOL_UPC_E = 64,
        MF_BARCODE_SYMBOL_RSS14_EXPANDED = 512
    };

    public enum MfBarcodeDirection
    {
        MF_BARCODE_DIRECTION_ALL = 0,
        MF_BARCODE_DIRECTION_LEFTRIGHT = 1,
        MF_BARCODE_DIRECTION_TOPBOTTOM = 2,
        MF_BARCODE_DIRECTION_RIGHTLEFT = 3,
        MF_BARCODE_DIRECTION_BOTTOMTOP = 4
    };
        
    public enum MfBarcodeOrigin
    {
        MF_BARCODE_ORIGIN_TOP_LEFT		= 0,
        MF_BARCODE_ORIGIN_BOTTOM_LEFT 	= 1,
        MF_BARCODE_ORIGIN_TOP_RIGHT		= 2,
        MF_BARCODE_ORIGIN_BOTTOM_RIGHT	= 3
    };

    public enum MfBarcodeTargetColor
    {
        MF_BARCODE_TARGET_COLOR_GRAY = 0,
        MF_BARCODE_TARGET_COLOR_RED = 1,
        MF_BARCODE_TARGET_COLOR_GREEN = 2,
        MF_BARCODE_TARGET_COLOR_BLUE = 3
    };

    /// <summary>
    /// These values run from -11 to -13, a range that does not overlap Symbol's 101 to 121, so raw
    /// ints from the two enums never coincide.
    /// </summary>
    public enum TextPosition
    {
        HRI_NONE = -11,
        HRI_ABOVE = -12,
        HRI_BELOW = -13
    };

    /// <summary>
    /// The codes run from 101 to 121, with no member at 105.
    /// </summary>
    public enum Symbol
    {
        CODE_UPCA = 101,
        CODE_UPCE = 102,
        CODE_EAN8 = 103,
        CODE_EAN13 = 104,
        CODE_ITF = 106,
        CODE_CODABAR = 107,
        CODE_CODE39 = 108,
        CODE_CODE93 = 109,
        CODE_CODE128 = 110,
        CODE_GS1_128 = 111,
        CODE_GS1_DATABAR_OMINIDIRECTIONAL = 112,
        CODE_GS1_DATABAR_TRUNCATED = 113,
        CODE_GS1_DATABAR_LIMITED = 114,
        CODE_GS1_DATABAR_EXPANDED = 115,
        CODE_PDF417 = 116,
        CODE_QRCODE = 117,
        CODE_MAXICODE = 118,
        CODE_GS1_DATABAR_STACKED = 119,
        CODE_GS1_DATABAR_STACKED_OMINIDIRECTIONAL = 120,
        CODE_GS1_DATABAR_EXPANDED_STACKED = 121
    };

    public enum MfActivateMode
    {
        MF_ACTIVATE_MODE_CONFIRMATION = 0x00,	/*Confirmation mode when activating*/
        MF_ACTIVATE_MODE_HIGH_SPEED   = 0x01	/*High-speed mode when activating   */
    };

    public enum MfPaperType
    {
        MF_PAPER_TYPE_OTHER = 0x00,/*Other than the check*/
        MF_PAPER_TYPE_CHECK = 0x01/* check        */
    };

    /// <summary>
    /// The choices start at 1, so 0 is not a member.
    /// </summary>
    public enum MfProcessContinue
    {
        MF_PROCESS_CONTINUE_OVERLAP = 0x01,/*Ignore double feed error detection*/
        MF_PROCESS_CONTINUE_NOOVERLAP = 0x02,/*Not ignore double feed error detection*/
        MF_PROCESS_CONTINUE_CANCEL = 0x03 /*Cancel continuous scanning process*/
    };

    public enum MfBuzzerCount
    {
        MF_BUZZER_DISABLE		= 0x00,	/*Buzzer not sound*/
        MF_BUZZER_COUNT_ONE		= 0x01,	/*Buzzer sound once*/
        MF_BUZZER_COUNT_TWO		= 0x02,	/*Buzzer sound twice*/
        MF_BUZZER_COUNT_MAX		= 0x03	/*Buzzer sound 6 times*/
    };

    /// <summary>
    /// The value order differs from the declaration order: LOW is 0x01 and MIDDLE is 0x02, so
    /// sorted by value the tones run high, low, middle.
    /// </summary>
    public enum MfBuzzerTone
    {
        MF_BUZZER_TONE_HIGH		= 0x00,	/*High tone*/
        MF_BUZZER_TONE_MIDDLE	= 0x02,	/*Middle tone*/
        MF_BUZZER_TONE_LOW		= 0x01	/*Low tone*/
    };

    /// <summary>
    /// The codes do not rise with frequency: 0x00 is 4000 Hz, 0x01 is 440 Hz and 0x02 is 880 Hz.
    /// </summary>
    public enum MfBuzzerHz
    {
        MF_BUZZER_HZ_4000		= 0x00,	/*4000Hz*/
        MF_BUZZER_HZ_440		= 0x01,	/*440Hz*/
        MF_BUZZER_HZ_880		= 0x02	/*880Hz*/
    };

    public enum MfBuzzerType
    {
        MF_BUZZER_TYPE_SUCCESS	= 0x00,	/*Call when success*/
        MF_BUZZER_TYPE_ERROR	= 0x01,	/*Call when failure*/
        MF_BUZZER_TYPE_WFEED	= 0x02	/*Call when error of double feed*/
    };

    /// <summary>
    /// Each value has two names: EJECT_DISCHARGE and EXIT_ERROR_DISCHARGE are both 0, and
    /// EJECT_RELEASE and EXIT_ERROR_RELEASE are both 1.
    /// </summary>
    public enum MfEjectType
	{
	    MF_EJECT_DISCHARGE = 0,
	    MF_EJECT_RELEASE = 1,
	    MF_EXIT_ERROR_DISCHARGE = 0,
	    MF_EXIT_ERROR_RELEASE = 1
	};

    public enum MfEndorsePrintMode
    {
        MF_ENDORSEPRINT_MODE_HIGHSPEED = 0x00,
        MF_ENDORSEPRINT_MODE_DATAWAITING = 0x01
    };

    /// <summary>
    /// All three values contain the 0x20 bit and differ only in one lower bit: 0x02, 0x04 or 0x08.
    /// </summary>
    public enum MfEject
    {
        MF_EJECT_MAIN_POCKET = 0x22,
        MF_EJECT_SUB_POCKET = 0x24,
        MF_EJECT_NOEJECT = 0x28
    };

    /// <summary>
    /// INFRARED and 2ND_LIGHTSOURCE are both 0x01, so they are the same image type.
    /// </summary>
    public enum ImageType
    {
        MF_SCAN_IMAGE_VISIBLE = 0x00,
        MF_SCAN_IMAGE_INFRARED = 0x01,
        MF_SCAN_IMAGE_2ND_LIGHTSOURCE = 0x01,
        MF_SCAN_IMAGE_MERGED = 0x02,
        MF_SCAN_IMAGE_MERGED2 = 0x03
    };

    /// <summary>
    /// The formats run from 1 to 8, so an unset Format holds 0, which is no member.
    /// </summary>
    public enum Format
    {
        EPS_BI_SCN_TIFF = 0x01,
        EPS_BI_SCN_RASTER = 0x02,
        EPS_BI_SCN_BITMAP = 0x03,
        EPS_BI_SCN_TIFF256 = 0x04,
        EPS_BI_SCN_JPEGHIGH = 0x05,
        EPS_BI_SCN_JPEGNORMAL = 0x06,
        EPS_BI_SCN_JPEGLOW = 0x07,
        EPS_BI_SCN_JTIFF = 0x08
    };

    /// <summary>
    /// The options run without gaps from 0x00 to 0x13, which is 0 to 19 in decimal.
    /// </summary>
    public enum ImageTypeOption
    {
        EPS_BI_SCN_OPTION_COLOR                     =     0x00,
        EPS_BI_SCN_OPTION_IR                        =     0x01,
        EPS_BI_SCN_OPTION_DROPOUT_RED               =     0x02,
        EPS_BI_SCN_OPTION_DROPOUT_GREEN             =     0x03,
        EPS_BI_SCN_OPTION_DROPOUT_BLUE              =     0x04,
        EPS_BI_SCN_OPTION_COLOR_ENHANCEMENT_RED     =     0x05,
        EPS_BI_SCN_OPTION_COLOR_ENHANCEMENT_GREEN   =     0x06,
        EPS_BI_SCN_OPTION_COLOR_ENHANCEMENT_BLUE    =     0x07,
        EPS_BI_SCN_OPTION_COLOR_IR                  =     0x08,
        EPS_BI_SCN_OPTION_GRAYSCALE                 =     0x09,
        EPS_BI_SCN_OPTION_GRAYSCALE_IR              =     0x0A,
        EPS_BI_SCN_OPTION_DROPOUT_RED_IR            =     0x0B,
        EPS_BI_SCN_OPTION_DROPOUT_GREEN_IR          =     0x0C,
        EPS_BI_SCN_OPTION_DROPOUT_BLUE_IR           =     0x0D,
        EPS_BI_SCN_OPTION_UV                        =     0x0E,
        EPS_BI_SCN_OPTION_COLOR_UV                  =     0x0F,
        EPS_BI_SCN_OPTION_GRAYSCALE_UV              =     0x10,
        EPS_BI_SCN_OPTION_DROPOUT_RED_UV            =     0x11,
        EPS_BI_SCN_OPTION_DROPOUT_GREEN_UV          =     0x12,
        EPS_BI_SCN_OPTION_DROPOUT_BLUE_UV           =     0x13
    };

    /// <summary>
    /// NONE and DEFAULT are both 0x00. Each other value, read in decimal, is ten times the gamma:
    /// 0x0A is 10 for 1.0, 0x12 is 18 for 1.8, and 0x16 is 22 for 2.2.
    /// </summary>
    public enum Gamma
    {
        EPS_BI_SCN_GAMMA_NONE = 0x00,/* Setting none */
        EPS_BI_SCN_GAMMA_DEFAULT = 0x00,/* Default(1.0) */
        EPS_BI_SCN_GAMMA_10 = 0x0A,/* 1.0 */
        EPS_BI_SCN_GAMMA_18 = 0x12,/* 1.8 */
        EPS_BI_SCN_GAMMA_22 = 0x16/* 2.2 */
    };

    /// <summary>
    /// Each value equals its angle in degrees, so (int)IMAGEROTATE_270 is 270 and a member converts
    /// to an angle directly.
    /// </summary>
    public enum ImageRotate
    {
        IMAGEROTATE_0 = 0,      /*0 degree rotation*/
        IMAGEROTATE_90 = 90,    /*90 degree rotation*/
        IMAGEROTATE_180 = 180,  /*180 degree rotation*/
        IMAGEROTATE_270 = 270   /*270 degree rotation*/
    };

    #region Obsolete

    /// <summary>
    /// The enclosing region is only a label with no [Obsolete] attribute, so the compiler raises no
    /// warning where ScanEnable is used.
    /// </summary>
    public enum ScanEnable
    {
        BI_PRINTCUTSHEET_SCAN = 0x00,
        BI_PRINTCUTSHEET_NOSCAN = 0x01
    };

    #endregion
}
