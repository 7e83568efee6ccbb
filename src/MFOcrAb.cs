using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class defines the OCR-A/OCR-B reading parameter of GetOcrABText and its result.
    /// </summary>
    public class MFOcrAb : MF
    {
        /// <summary>
        /// This structure defines information of MF_OCRAB_VERSION01.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_OcrAb
        {
            internal int iSize;
            internal int iVersion;
            internal int iRet;
            internal byte bOcrType;
            internal byte bDirection;
            internal UInt16 wLeft;
            internal UInt16 wTop;
            internal UInt16 wRight;
            internal UInt16 wBottom;
            internal byte bMeasure;
            internal byte bSpaceHandling;
            internal byte bResult;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string szOcrText;
        }

        private const int MF_OCRAB_VERSION01 = 0x00000101;

        private MF_OcrAb m_Struct;

        /// <summary>
        /// Gets the version which this class is compatible with.
        /// </summary>
        public int Version
        {
            get { return m_Struct.iVersion; }
        }

        /// <summary>
        /// Gets the result of the reading.
        /// </summary>
        public ErrorCode Ret
        {
            get { return (ErrorCode)m_Struct.iRet; }
        }

        /// <summary>
        /// Gets and Sets the OCR font and character set.
        /// </summary>
        public MfOcrType OcrType
        {
            get { return (MfOcrType)m_Struct.bOcrType; }
            set { m_Struct.bOcrType = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets the reading direction.
        /// </summary>
        public MfDirection Direction
        {
            get { return (MfDirection)m_Struct.bDirection; }
            set { m_Struct.bDirection = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets the left edge of the area (MfOcrArea.OCR_AREA_LEFT: whole image).
        /// </summary>
        public int Left
        {
            get { return m_Struct.wLeft; }
            set { m_Struct.wLeft = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the top edge of the area (MfOcrArea.OCR_AREA_TOP: whole image).
        /// </summary>
        public int Top
        {
            get { return m_Struct.wTop; }
            set { m_Struct.wTop = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the right edge of the area (MfOcrArea.OCR_AREA_RIGHT: whole image).
        /// </summary>
        public int Right
        {
            get { return m_Struct.wRight; }
            set { m_Struct.wRight = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the bottom edge of the area (MfOcrArea.OCR_AREA_BOTTOM: whole image).
        /// </summary>
        public int Bottom
        {
            get { return m_Struct.wBottom; }
            set { m_Struct.wBottom = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the unit of the area.
        /// </summary>
        public ImageMeasure Measure
        {
            get { return (ImageMeasure)m_Struct.bMeasure; }
            set { m_Struct.bMeasure = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets whether spaces are kept in the text read.
        /// </summary>
        public MfSpeceHandling SpaceHandling
        {
            get { return (MfSpeceHandling)m_Struct.bSpaceHandling; }
            set { m_Struct.bSpaceHandling = (byte)value; }
        }

        /// <summary>
        /// Gets whether the text was read whole or in part.
        /// </summary>
        public MfResult Result
        {
            get { return (MfResult)m_Struct.bResult; }
        }

        /// <summary>
        /// Gets the text read.
        /// </summary>
        public string OcrText
        {
            get { return m_Struct.szOcrText; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFOcrAb()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_OcrAb)));

            m_Struct = new MF_OcrAb();
            m_Struct.iSize = Marshal.SizeOf(typeof(MF_OcrAb));
            m_Struct.iVersion = MF_OCRAB_VERSION01;
            m_Struct.bOcrType = (byte)MfOcrType.MF_OCR_FONT_OCRB_ALPHANUM;
            m_Struct.bDirection = (byte)MfDirection.MF_OCR_LEFTRIGHT;
            m_Struct.wLeft = (UInt16)MfOcrArea.OCR_AREA_LEFT;
            m_Struct.wTop = (UInt16)MfOcrArea.OCR_AREA_TOP;
            m_Struct.wRight = (UInt16)MfOcrArea.OCR_AREA_RIGHT;
            m_Struct.wBottom = (UInt16)MfOcrArea.OCR_AREA_BOTTOM;
            m_Struct.bMeasure = (byte)ImageMeasure.MEASURE_MM;
            m_Struct.bSpaceHandling = (byte)MfSpeceHandling.OCR_SPACE_ENABLE;
            m_Struct.szOcrText = "";

            CreatePtrToStruct();
        }

        /// <summary>
        /// Updates data by Struct member
        /// </summary>
        internal override void Update()
        {
            m_Struct = (MF_OcrAb)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_OcrAb));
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
