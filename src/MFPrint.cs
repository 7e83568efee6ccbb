using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class defines Mivolix Media Function Print (endorsement) Parameter.
    /// </summary>
    public class MFPrint : MF
    {
        /// <summary>
        /// This structure defines information of MF.MF_PRINT_VERSION01.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Print
        {
            internal int iSize;
            internal int iVersion;
            internal int iRet;
            internal byte bPrintType;
            internal byte bSpeed;
            internal byte bDirection;
            internal byte bEndorsePrintMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_PRINT_LINE_MAX)]
            internal IntPtr[] lpString;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_PRINT_LINE_MAX)]
            internal Int32[] dwAttribute;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_PRINT_LINE_MAX)]
            internal Int16[] wFont;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_PRINT_LINE_MAX)]
            internal Int16[] wFontSize;
        }

        /// <summary>
        /// This StringClass class is to access the text of each endorsement line.
        /// </summary>
        public class StringClass
        {
            private MFPrint mf;
            internal StringClass(MFPrint mf)
            {
                this.mf = mf;
            }

            /// <summary>
            /// Text of the line
            /// </summary>
            public string this[EndorsementLine line]
            {
                get
                {
                    return Marshal.PtrToStringAnsi(mf.m_Struct.lpString[(int)line]);
                }
                set
                {
                    Marshal.FreeHGlobal(mf.m_Struct.lpString[(int)line]);
                    mf.m_Struct.lpString[(int)line] = (value == null) ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(value);
                }
            }
        }

        /// <summary>
        /// This AttributeClass class is to access the attribute of each endorsement line.
        /// </summary>
        public class AttributeClass
        {
            private MFPrint mf;
            internal AttributeClass(MFPrint mf)
            {
                this.mf = mf;
            }

            /// <summary>
            /// Attribute of the line (underline, bold, color, reverse bits as MFDeviceFont sets them)
            /// </summary>
            public int this[EndorsementLine line]
            {
                get { return mf.m_Struct.dwAttribute[(int)line]; }
                set { mf.m_Struct.dwAttribute[(int)line] = value; }
            }
        }

        /// <summary>
        /// This FontClass class is to access the font of each endorsement line.
        /// </summary>
        public class FontClass
        {
            private MFPrint mf;
            internal FontClass(MFPrint mf)
            {
                this.mf = mf;
            }

            /// <summary>
            /// Font of the line
            /// </summary>
            public FontType this[EndorsementLine line]
            {
                get { return (FontType)mf.m_Struct.wFont[(int)line]; }
                set { mf.m_Struct.wFont[(int)line] = (Int16)value; }
            }
        }

        /// <summary>
        /// This FontSizeClass class is to access the font size of each endorsement line.
        /// </summary>
        public class FontSizeClass
        {
            private MFPrint mf;
            internal FontSizeClass(MFPrint mf)
            {
                this.mf = mf;
            }

            /// <summary>
            /// Font size of the line
            /// </summary>
            public FontScale this[EndorsementLine line]
            {
                get { return (FontScale)mf.m_Struct.wFontSize[(int)line]; }
                set { mf.m_Struct.wFontSize[(int)line] = (Int16)value; }
            }
        }

        private const int MF_PRINT_VERSION01 = 0x00000101;
        private const int MF_PRINT_LINE_MAX = 3;

        internal MF_Print m_Struct;

        /// <summary>
        /// Text of the three endorsement lines.
        /// </summary>
        public StringClass String;

        /// <summary>
        /// Attribute of the three endorsement lines.
        /// </summary>
        public AttributeClass Attribute;

        /// <summary>
        /// Font of the three endorsement lines.
        /// </summary>
        public FontClass Font;

        /// <summary>
        /// Font size of the three endorsement lines.
        /// </summary>
        public FontSizeClass FontSize;

        /// <summary>
        /// Gets the version which this class is compatible with.
        /// </summary>
        public int Version
        {
            get { return m_Struct.iVersion; }
        }

        /// <summary>
        /// Gets the result of the printing.
        /// </summary>
        public ErrorCode Ret
        {
            get { return (ErrorCode)m_Struct.iRet; }
        }

        /// <summary>
        /// Gets and Sets the endorsement type.
        /// </summary>
        public EndorsementType PrintType
        {
            get { return (EndorsementType)m_Struct.bPrintType; }
            set { m_Struct.bPrintType = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets the print speed.
        /// </summary>
        public PrintSpeed Speed
        {
            get { return (PrintSpeed)m_Struct.bSpeed; }
            set { m_Struct.bSpeed = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets the print direction.
        /// </summary>
        public PrintDirection Direction
        {
            get { return (PrintDirection)m_Struct.bDirection; }
            set { m_Struct.bDirection = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets the endorsement print mode.
        /// </summary>
        public MfEndorsePrintMode EndorsePrintMode
        {
            get { return (MfEndorsePrintMode)m_Struct.bEndorsePrintMode; }
            set { m_Struct.bEndorsePrintMode = (byte)value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFPrint()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_Print)));

            String = new StringClass(this);
            Attribute = new AttributeClass(this);
            Font = new FontClass(this);
            FontSize = new FontSizeClass(this);

            m_Struct = new MF_Print();
            m_Struct.iSize = Marshal.SizeOf(typeof(MF_Print));
            m_Struct.iVersion = MF_PRINT_VERSION01;
            m_Struct.bPrintType = (byte)EndorsementType.MF_PRINT_TYPE_ENDORSE_ONLY;
            m_Struct.bSpeed = (byte)PrintSpeed.MF_PRINT_SPEED_NORMAL;
            m_Struct.bDirection = (byte)PrintDirection.MF_PRINT_DIRECTION_DOUBLE;
            m_Struct.bEndorsePrintMode = (byte)MfEndorsePrintMode.MF_ENDORSEPRINT_MODE_HIGHSPEED;
            m_Struct.lpString = new IntPtr[MF_PRINT_LINE_MAX];
            m_Struct.dwAttribute = new Int32[MF_PRINT_LINE_MAX];
            m_Struct.wFont = new Int16[MF_PRINT_LINE_MAX];
            m_Struct.wFontSize = new Int16[MF_PRINT_LINE_MAX];
            for (int i = 0; i < MF_PRINT_LINE_MAX; i++)
            {
                m_Struct.wFont[i] = (Int16)FontType.MF_PRINT_FONT_A;
                m_Struct.wFontSize[i] = (Int16)FontScale.MF_PRINT_FONT_W1_H1;
            }

            CreatePtrToStruct();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MFPrint()
        {
            foreach (IntPtr p in m_Struct.lpString)
            {
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// Updates data by Struct member; the line texts stay those this object holds.
        /// </summary>
        internal override void Update()
        {
            IntPtr[] strings = m_Struct.lpString;
            m_Struct = (MF_Print)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_Print));
            m_Struct.lpString = strings;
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
