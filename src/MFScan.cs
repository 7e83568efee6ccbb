using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class defines Mivolix Media Function Scan Parameter and the scanned image.
    /// </summary>
    public class MFScan : MF
    {
        /// <summary>
        /// This structure defines information of MF.MF_SCAN_VERSION01.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Scan
        {
            /// <summary>
            /// Layout must match the native structure byte for byte; Pack = 1 removes padding, so
            /// the size is 4+4+4+2+4 plus the pointer: 26 bytes in a 64-bit process, 22 in a 32-bit
            /// one.
            /// </summary>
            internal int iSize;
            internal int iVersion;
            internal int iRet;
            internal Int16 sResolution;
            internal UInt32 dwImageSize;
            /// <summary>
            /// Image memory handed over by the driver; Update copies it and frees it.
            /// </summary>
            internal IntPtr lpbImage;
        }

        private const int MF_SCAN_VERSION01 = 0x00000101;

        private MF_Scan m_Struct;
        private byte[] m_Data;

        /// <summary>
        /// Gets the version which this class is compatible with.
        /// </summary>
        public int Version
        {
            get { return m_Struct.iVersion; }
        }

        /// <summary>
        /// Gets the result of the scanning.
        /// </summary>
        public ErrorCode Ret
        {
            // An unlisted driver code becomes an unnamed ErrorCode rather than an exception.
            get { return (ErrorCode)m_Struct.iRet; }
        }

        /// <summary>
        /// Gets and Sets the resolution of the scanned image.
        /// </summary>
        public MfScanDpi Resolution
        {
            get { return (MfScanDpi)m_Struct.sResolution; }
            // Changes only the managed copy; it reaches native memory at CreatePtrToStruct, and an
            // Update before that overwrites it.
            set { m_Struct.sResolution = (Int16)value; }
        }

        /// <summary>
        /// Gets the size of the scanned image in bytes.
        /// </summary>
        public int ImageSize
        {
            get { return (m_Data == null) ? 0 : m_Data.Length; }
        }

        /// <summary>
        /// Gets the scanned image data, null if none.
        /// </summary>
        public byte[] Data
        {
            get { return m_Data; }
        }

        /// <summary>
        /// Gets the scanned image, null if none or unreadable.
        /// </summary>
        public Image Image
        {
            get
            {
                if (m_Data == null)
                {
                    return null;
                }
                try
                {
                    // A new Bitmap on each read, which the caller owns and disposes; the stream
                    // stays open because a Bitmap keeps reading from its stream after
                    // construction.
                    return new Bitmap(new MemoryStream(m_Data, false));
                }
                catch (Exception)
                {
                    // Data that is not a readable image gives null instead of an exception.
                    return null;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFScan()
        {
            // Native block the driver reads and writes, sized from the packed struct.
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_Scan)));

            m_Struct = new MF_Scan();
            // iSize and iVersion tell the driver which layout this block has.
            m_Struct.iSize = Marshal.SizeOf(typeof(MF_Scan));
            m_Struct.iVersion = MF_SCAN_VERSION01;
            m_Struct.sResolution = (Int16)MfScanDpi.MF_SCAN_DPI_DEFAULT;

            // Write the struct before Update reads the block back; a fresh struct has a zero image
            // pointer, so Update leaves Data null.
            CreatePtrToStruct();
            Update();
        }

        /// <summary>
        /// Updates data by Struct member; the image memory given by the driver is taken and freed.
        /// </summary>
        internal override void Update()
        {
            m_Struct = (MF_Scan)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_Scan));
            m_Data = null;
            if (m_Struct.lpbImage != IntPtr.Zero)
            {
                // dwImageSize bytes are read from lpbImage, so the size must match that block.
                m_Data = new byte[m_Struct.dwImageSize];
                Marshal.Copy(m_Struct.lpbImage, m_Data, 0, m_Data.Length);
                // Copy first, then release the driver's block.
                Marshal.FreeHGlobal(m_Struct.lpbImage);
                // Clear pointer and size and write them back, so a later Update neither copies nor
                // frees the same block again.
                m_Struct.lpbImage = IntPtr.Zero;
                m_Struct.dwImageSize = 0;
                Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
            }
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
