using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class holds the result of each IQA (Image Quality Assessment) test that MFIqa sets.
    /// </summary>
    public class MFIqaResult : MF
    {
        private const Int32 MF_IQA_RESULT_VERSION01 = 0x0101;

        /// <summary>
        /// This structure defines information of MF_IQA_RESULT_VERSION01.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_IqaResult01
        {
            internal Int32 iSize;
            internal Int32 iVersion;
            internal Int32 iRet;
            internal Byte bUndersize;
            internal Byte bOversize;
            internal Byte bMincompressed;
            internal Byte bMaxcompressed;
            internal Byte bFront_rear;
            internal Byte bToolight;
            internal Byte bToodark;
            internal Byte bStreaks;
            internal Byte bNoise;
            internal Byte bFocus;
            internal Byte bCorners;
            internal Byte bEdges;
            internal Byte bFraming;
            internal Byte bSkew;
            internal Byte bCarbon;
            internal Byte bPiggyback;
            internal Byte bPartialImage;
        }

        private MF_IqaResult01 m_Struct;

        /// <summary>
        /// Gets the version which this class is compatible with.
        /// </summary>
        public Int32 Version
        {
            get { return m_Struct.iVersion; }
        }

        /// <summary>
        /// Gets the result of the IQA.
        /// </summary>
        public ErrorCode Ret
        {
            get { return (ErrorCode)m_Struct.iRet; }
        }

        /// <summary>
        /// Gets the result of the Undersize test.
        /// </summary>
        public MfIqaResultValue Undersize
        {
            get { return (MfIqaResultValue)m_Struct.bUndersize; }
        }

        /// <summary>
        /// Gets the result of the Oversize test.
        /// </summary>
        public MfIqaResultValue Oversize
        {
            get { return (MfIqaResultValue)m_Struct.bOversize; }
        }

        /// <summary>
        /// Gets the result of the Mincompressed test.
        /// </summary>
        public MfIqaResultValue Mincompressed
        {
            get { return (MfIqaResultValue)m_Struct.bMincompressed; }
        }

        /// <summary>
        /// Gets the result of the Maxcompressed test.
        /// </summary>
        public MfIqaResultValue Maxcompressed
        {
            get { return (MfIqaResultValue)m_Struct.bMaxcompressed; }
        }

        /// <summary>
        /// Gets the result of the Front_rear test.
        /// </summary>
        public MfIqaResultValue Front_rear
        {
            get { return (MfIqaResultValue)m_Struct.bFront_rear; }
        }

        /// <summary>
        /// Gets the result of the Toolight test.
        /// </summary>
        public MfIqaResultValue Toolight
        {
            get { return (MfIqaResultValue)m_Struct.bToolight; }
        }

        /// <summary>
        /// Gets the result of the Toodark test.
        /// </summary>
        public MfIqaResultValue Toodark
        {
            get { return (MfIqaResultValue)m_Struct.bToodark; }
        }

        /// <summary>
        /// Gets the result of the Streaks test.
        /// </summary>
        public MfIqaResultValue Streaks
        {
            get { return (MfIqaResultValue)m_Struct.bStreaks; }
        }

        /// <summary>
        /// Gets the result of the Noise test.
        /// </summary>
        public MfIqaResultValue Noise
        {
            get { return (MfIqaResultValue)m_Struct.bNoise; }
        }

        /// <summary>
        /// Gets the result of the Focus test.
        /// </summary>
        public MfIqaResultValue Focus
        {
            get { return (MfIqaResultValue)m_Struct.bFocus; }
        }

        /// <summary>
        /// Gets the result of the Corners test.
        /// </summary>
        public MfIqaResultValue Corners
        {
            get { return (MfIqaResultValue)m_Struct.bCorners; }
        }

        /// <summary>
        /// Gets the result of the Edges test.
        /// </summary>
        public MfIqaResultValue Edges
        {
            get { return (MfIqaResultValue)m_Struct.bEdges; }
        }

        /// <summary>
        /// Gets the result of the Framing test.
        /// </summary>
        public MfIqaResultValue Framing
        {
            get { return (MfIqaResultValue)m_Struct.bFraming; }
        }

        /// <summary>
        /// Gets the result of the Skew test.
        /// </summary>
        public MfIqaResultValue Skew
        {
            get { return (MfIqaResultValue)m_Struct.bSkew; }
        }

        /// <summary>
        /// Gets the result of the Carbon test.
        /// </summary>
        public MfIqaResultValue Carbon
        {
            get { return (MfIqaResultValue)m_Struct.bCarbon; }
        }

        /// <summary>
        /// Gets the result of the Piggyback test.
        /// </summary>
        public MfIqaResultValue Piggyback
        {
            get { return (MfIqaResultValue)m_Struct.bPiggyback; }
        }

        /// <summary>
        /// Gets the result of the PartialImage test.
        /// </summary>
        public MfIqaResultValue PartialImage
        {
            get { return (MfIqaResultValue)m_Struct.bPartialImage; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFIqaResult()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_IqaResult01)));

            m_Struct = new MF_IqaResult01();
            m_Struct.iSize = Marshal.SizeOf(typeof(MF_IqaResult01));
            m_Struct.iVersion = MF_IQA_RESULT_VERSION01;

            CreatePtrToStruct();
        }

        /// <summary>
        /// Pointer to the structure, for calling APIs.
        /// </summary>
        internal IntPtr Struct()
        {
            return StructPointer;
        }

        /// <summary>
        /// Updates data by Struct member
        /// </summary>
        internal override void Update()
        {
            m_Struct = (MF_IqaResult01)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_IqaResult01));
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
