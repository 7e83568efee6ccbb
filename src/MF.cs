using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Base class for Mivolix Media Function Library
    /// </summary>
    public abstract class MF
    {
        /// <summary>
        /// This member saves pointer of MF_XXXX structure.
        /// </summary>
        protected IntPtr m_ptrToStruct;

        /// <summary>
        /// Update Object member by Struct member
        /// </summary>
        internal abstract void Update();

        /// <summary>
        /// Create Struct for calling APIs.
        /// </summary>
        internal abstract void CreatePtrToStruct();

        /// <summary>
        /// Destructor
        /// </summary>
        ~MF()
        {
            // Frees the unmanaged copy of the structure that each derived constructor allocates
            // with AllocCoTaskMem. It runs only at finalization, so the pointer stays valid for as
            // long as the object is reachable.
            Marshal.FreeCoTaskMem(m_ptrToStruct);
        }

        /// <summary>
        /// StructPointer
        /// </summary>
        internal IntPtr StructPointer
        {
            get
            {
                // Writes the current managed fields to unmanaged memory first, so every caller
                // passes the latest property values to the native API.
                CreatePtrToStruct();
                return m_ptrToStruct;
            }
        }
    }
}
