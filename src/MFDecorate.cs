/*
 * Holds a packed font decoration record (attribute bits, font, font name pointer, size) and
 * mirrors it into an unmanaged block for native calls. The constructor allocates the block and
 * zeroes the fields; CreatePtrToStruct copies the struct out, while Update reads nothing back, so
 * changes flow only from managed to unmanaged.
 */
using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Represents Mivolix Media Function Decorate
    /// </summary>
    public abstract class MFDecorate : MF
    {
        /// <summary>
        /// This structure defines the Decorate settings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Decorate
        {
            internal int dwAttribute;
            internal UInt16 wFont;
            internal IntPtr szFontName;
            internal UInt16 wFontSize;
        }

        /// <summary>
        /// Internal rather than private so subclasses such as MFDeviceFont edit the fields in
        /// place.
        /// </summary>
        internal MF_Decorate m_Struct;

        internal MF_Decorate Struct
        {
            get
            {
                return m_Struct;
            }
        }

        internal MFDecorate()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(m_Struct));

            m_Struct = new MF_Decorate();

            m_Struct.dwAttribute = 0;

            m_Struct.wFont = 0;
            m_Struct.wFontSize = 0;
            m_Struct.szFontName = IntPtr.Zero;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MFDecorate()
        {
            // A zero pointer means no font name was allocated, so nothing is freed.
            if (m_Struct.szFontName != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_Struct.szFontName);
            }
        }

        internal override void CreatePtrToStruct()
        {
            Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
        }

        internal override void Update()
        {
        }
    }
}
