using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class holds a version string given by GetVersion.
    /// </summary>
    public class MFVersion : MF
    {
        /// <summary>
        /// This structure defines the version information.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Version
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            internal string szVersion;
        }

        private MF_Version m_Struct;

        /// <summary>
        /// Gets the version string.
        /// </summary>
        public string Version
        {
            get { return m_Struct.szVersion; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFVersion()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_Version)));
            m_Struct.szVersion = "";
            CreatePtrToStruct();
        }

        /// <summary>
        /// Updates data by Struct member
        /// </summary>
        internal override void Update()
        {
            m_Struct = (MF_Version)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_Version));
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
