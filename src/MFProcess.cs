using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class defines Mivolix Media Function Process Parameter.
    /// </summary>
    public class MFProcess : MF
    {
        /// <summary>
        /// This structure defines information of MF.MF_PROCESS_VERSION01.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Process
        {
            internal int iSize;
            internal int iVersion;
            internal int iRet;
            internal byte bActivationMode;
            internal byte bPaperType;
            internal byte bNearFullSelect;
        }

        private const int MF_PROCESS_VERSION01 = 0x00000101;

        private MF_Process m_Struct;

        /// <summary>
        /// Gets the version which this class is compatible with.
        /// </summary>
        public int Version
        {
            get { return m_Struct.iVersion; }
        }

        /// <summary>
        /// Gets and Sets the mode used when activating.
        /// </summary>
        public MfActivateMode ActivationMode
        {
            get { return (MfActivateMode)m_Struct.bActivationMode; }
            set { m_Struct.bActivationMode = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets the paper type: a check (MICR is read) or other paper.
        /// </summary>
        public MfPaperType PaperType
        {
            get { return (MfPaperType)m_Struct.bPaperType; }
            set { m_Struct.bPaperType = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets which pockets are permitted for near full detection.
        /// </summary>
        public MfNearFullSelect NearFullSelect
        {
            get { return (MfNearFullSelect)m_Struct.bNearFullSelect; }
            set { m_Struct.bNearFullSelect = (byte)value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFProcess()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_Process)));

            m_Struct = new MF_Process();
            m_Struct.iSize = Marshal.SizeOf(typeof(MF_Process));
            m_Struct.iVersion = MF_PROCESS_VERSION01;
            m_Struct.bActivationMode = (byte)MfActivateMode.MF_ACTIVATE_MODE_CONFIRMATION;
            m_Struct.bPaperType = (byte)MfPaperType.MF_PAPER_TYPE_CHECK;
            m_Struct.bNearFullSelect = (byte)MfNearFullSelect.MF_NEARFULL_NOT_PERMIT;

            CreatePtrToStruct();
            Update();
        }

        /// <summary>
        /// Updates data by Struct member
        /// </summary>
        internal override void Update()
        {
            m_Struct = (MF_Process)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_Process));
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
