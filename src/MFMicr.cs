using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class defines Mivolix Media Function MICR Parameter and its result.
    /// </summary>
    public class MFMicr : MF
    {
        /// <summary>
        /// This structure defines information of MF.MF_MICR_VERSION01.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Micr
        {
            internal int iSize;
            internal int iVersion;
            internal int iRet;
            internal byte bFont;
            internal byte bMicOcrSelect;
            internal byte blParsing;
            internal byte bStatus;
            internal byte bDetail;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string szMicrStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string szTransitNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string szAccountNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string szSerialNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string szAmount;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string szBankNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            internal string szEPC;
            internal byte bCheckType;
            internal byte bCountryCode;
        }

        private const int MF_MICR_VERSION01 = 0x00000101;

        private MF_Micr m_Struct;

        /// <summary>
        /// Gets the version which this class is compatible with.
        /// </summary>
        public int Version
        {
            get { return m_Struct.iVersion; }
        }

        /// <summary>
        /// Gets the result of the MICR reading.
        /// </summary>
        public ErrorCode Ret
        {
            get { return (ErrorCode)m_Struct.iRet; }
        }

        /// <summary>
        /// Gets and Sets the MICR font.
        /// </summary>
        public MfMicrFont Font
        {
            get { return (MfMicrFont)m_Struct.bFont; }
            set { m_Struct.bFont = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets whether MICR, OCR or both read the line.
        /// </summary>
        public MfMicrType MicOcrSelect
        {
            get { return (MfMicrType)m_Struct.bMicOcrSelect; }
            set { m_Struct.bMicOcrSelect = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets whether the MICR line is parsed into its fields.
        /// </summary>
        public bool Parsing
        {
            get { return m_Struct.blParsing != 0; }
            set { m_Struct.blParsing = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// Gets the status of the MICR reading.
        /// </summary>
        public byte Status
        {
            get { return m_Struct.bStatus; }
        }

        /// <summary>
        /// Gets the detail of the MICR reading.
        /// </summary>
        public byte Detail
        {
            get { return m_Struct.bDetail; }
        }

        /// <summary>
        /// Gets the MICR line read.
        /// </summary>
        public string MicrStr
        {
            get { return m_Struct.szMicrStr; }
        }

        /// <summary>
        /// Gets the transit number parsed from the MICR line.
        /// </summary>
        public string TransitNumber
        {
            get { return m_Struct.szTransitNumber; }
        }

        /// <summary>
        /// Gets the account number parsed from the MICR line.
        /// </summary>
        public string AccountNumber
        {
            get { return m_Struct.szAccountNumber; }
        }

        /// <summary>
        /// Gets the serial (check) number parsed from the MICR line.
        /// </summary>
        public string SerialNumber
        {
            get { return m_Struct.szSerialNumber; }
        }

        /// <summary>
        /// Gets the amount parsed from the MICR line.
        /// </summary>
        public string Amount
        {
            get { return m_Struct.szAmount; }
        }

        /// <summary>
        /// Gets the bank number parsed from the MICR line.
        /// </summary>
        public string BankNumber
        {
            get { return m_Struct.szBankNumber; }
        }

        /// <summary>
        /// Gets the EPC (extended processing code) parsed from the MICR line.
        /// </summary>
        public string EPC
        {
            get { return m_Struct.szEPC; }
        }

        /// <summary>
        /// Gets the check type parsed from the MICR line.
        /// </summary>
        public Check CheckType
        {
            get { return (Check)m_Struct.bCheckType; }
        }

        /// <summary>
        /// Gets the country parsed from the MICR line.
        /// </summary>
        public Country CountryCode
        {
            get { return (Country)m_Struct.bCountryCode; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFMicr()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_Micr)));

            m_Struct = new MF_Micr();
            m_Struct.iSize = Marshal.SizeOf(typeof(MF_Micr));
            m_Struct.iVersion = MF_MICR_VERSION01;
            m_Struct.bFont = (byte)MfMicrFont.MF_MICR_FONT_E13B;
            m_Struct.bMicOcrSelect = (byte)MfMicrType.MF_MICR_USE_MICR;
            m_Struct.blParsing = 0;
            Clear();

            CreatePtrToStruct();
            Update();
        }

        /// <summary>
        /// Clears the result of the last reading.
        /// </summary>
        internal void Clear()
        {
            m_Struct.iRet = 0;
            m_Struct.bStatus = 0;
            m_Struct.bDetail = 0;
            m_Struct.szMicrStr = "";
            m_Struct.szTransitNumber = "";
            m_Struct.szAccountNumber = "";
            m_Struct.szSerialNumber = "";
            m_Struct.szAmount = "";
            m_Struct.szBankNumber = "";
            m_Struct.szEPC = "";
            m_Struct.bCheckType = 0;
            m_Struct.bCountryCode = 0;
        }

        /// <summary>
        /// Updates data by Struct member
        /// </summary>
        internal override void Update()
        {
            m_Struct = (MF_Micr)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_Micr));
        }

        /// <summary>
        /// Creates pointer by Struct member
        /// </summary>
        internal override void CreatePtrToStruct()
        {
            Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
        }
    }
}
