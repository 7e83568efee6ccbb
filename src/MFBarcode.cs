using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Represents Mivolix Media Function Barcode
    /// </summary>
    public class MFBarcode : MF
    {
        /// <summary>
        /// Structure for saving barcode data.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        internal struct BARCODE_DATA
        {
            /// <summary>
            /// Pack = 1 lays the fields out with no padding, so their order and widths must match
            /// the native entry byte for byte. Marshal.SizeOf of this struct is also the stride
            /// used to walk the entries at lpData.
            /// </summary>
            internal UInt32 dwSymbol;
            internal byte bDirection;
            internal UInt16 wStartX;
            internal UInt16 wStartY;
            internal UInt16 wEndX;
            internal UInt16 wEndY;
            internal UInt32 dwDataSize;
            internal IntPtr pData;
        };

        /// <summary>
        /// This structure gets the information of barcode reading result.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        internal struct BARCODE_INFO
        {
            /// <summary>
            /// One read result per entry. MF_Barcode embeds exactly five of these inline, and each
            /// one is mirrored by an element of m_BarcodeInfo.
            /// </summary>
            internal int iRet;
            internal byte bStatus;
            internal byte bDetail;
            internal UInt32 dwSymbolMask;
            internal byte bDirection;
            internal byte bOrigin;
            internal UInt16 wStartX;
            internal UInt16 wStartY;
            internal UInt16 wEndX;
            internal UInt16 wEndY;
        };

        /// <summary>
        /// This structure defines information of the Barcode function.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Barcode
        {
            /// <summary>
            /// The field order and widths must match the native structure exactly. iSize and
            /// iVersion are filled in by the constructor and sent with every call.
            /// </summary>
            internal int iSize;
            internal int iVersion;
            internal int iRet;
            internal byte bErrorSelect;
            internal byte bErrorEject;
            internal byte bStamp;
            internal byte bCancel;
            internal UInt32 dwTargetColor;
            internal Int16 sResolution;
            internal UInt32 dwInfoMode;
            /// <summary>
            /// Five inline fields rather than an array. m_BarcodeInfo[0] mirrors stInfo1, and so on
            /// up to m_BarcodeInfo[4] for stInfo5.
            /// </summary>
            internal BARCODE_INFO stInfo1;
            internal BARCODE_INFO stInfo2;
            internal BARCODE_INFO stInfo3;
            internal BARCODE_INFO stInfo4;
            internal BARCODE_INFO stInfo5;
            /// <summary>
            /// bDataCount is a byte, so at most 255 entries can be described. lpData points to that
            /// many contiguous BARCODE_DATA entries; the entries' pData buffers and the array
            /// itself are released here with FreeHGlobal.
            /// </summary>
            internal byte bDataCount;
            internal IntPtr lpData;
        };

        /// <summary>
        /// Sent in iVersion; the Version property reads it back.
        /// </summary>
        private const int MF_BARCODE_VERSION = 0x00000100;

        private MF_Barcode m_Struct;
        /// <summary>
        /// Always five elements, created once in the constructor and kept for the object's
        /// lifetime.
        /// </summary>
        private BarcodeInfo[] m_BarcodeInfo = new BarcodeInfo[5];
        /// <summary>
        /// Null until an Update finds a data pointer; each Update replaces it.
        /// </summary>
        private BarcodeData[] m_BarcodeData;

        /// <summary>
        /// Gets the version which this class is compatible with.
        /// </summary>
        public int Version
        {
            get
            {
                return m_Struct.iVersion;
            }
        }

        /// <summary>
        /// Gets the result of Media Function.
        /// </summary>
        public ErrorCode Ret
        {
            get
            {
                // Reflects the last Update or PtrToStructure read, not the live unmanaged memory.
                return (ErrorCode)m_Struct.iRet;
            }
        }

        /// <summary>
        /// Sets and Gets a value indicating whether or not to select error when reading of Barcode failed.
        /// True = Select error.
        /// False = Continue to read and save the information of the barcode as unknow information
        /// </summary>
        public MfErrorSelect ErrorSelect
        {
            get
            {
                return (MfErrorSelect)m_Struct.bErrorSelect;
            }
            set
            {
                m_Struct.bErrorSelect = (byte)value;
            }
        }

        /// <summary>
        /// Sets and Gets a value that specified type of eject should be done
        /// and Which part (scanner or printer) would do eject to specified direction when error occurred.
        /// </summary>
        public MfEject ErrorEject
        {
            get
            {
                return (MfEject)m_Struct.bErrorEject;
            }
            set
            {
                m_Struct.bErrorEject = (byte)value;
            }
        }

        /// <summary>
        /// Sets and Gets a value indicating whether or not to print the barcode data.
        /// </summary>
        public MfStamp Stamp
        {
            get
            {
                return (MfStamp)m_Struct.bStamp;
            }
            set
            {
                m_Struct.bStamp = (byte)value;
            }
        }

        /// <summary>
        /// Sets and Gets a value indicating whether or not to cancel reading when in quiet zone BP and BR are detected
        /// </summary>
        public MfCancel Cancel
        {
            get
            {
                return (MfCancel)m_Struct.bCancel;
            }
            set
            {
                m_Struct.bCancel = (byte)value;
            }
        }

        /// <summary>
        /// Sets and Gets a value that specified how to distinguish black, white and non-print in the Barcode.
        /// </summary>
        public MfBarcodeTargetColor TargetColor
        {
            get
            {
                return (MfBarcodeTargetColor)m_Struct.dwTargetColor;
            }
            set
            {
                m_Struct.dwTargetColor = (UInt32)value;
            }
        }

        /// <summary>
        /// Sets and Gets the value that specified the resolution for recognizing the Barcode at the lower left of the media.
        /// </summary>
        public MfScanDpi Resolution
        {
            get
            {
                return (MfScanDpi)m_Struct.sResolution;
            }
            set
            {
                // Narrowed to Int16, so the enum value must fit that range.
                m_Struct.sResolution = (Int16)value;
            }
        }

        /// <summary>
        /// Sets and Gets the value that specified the information mode.
        /// </summary>
		public int InfoMode
        {
            get
            {
                return (int)m_Struct.dwInfoMode;
            }
            set
            {
                m_Struct.dwInfoMode = (UInt32)value;
            }
        }

        /// <summary>
        /// Gets information of barcode. 
        /// </summary>
        public BarcodeInfo[] Info
        {
            get
            {
                // Returns the live array. Changes made through its elements reach the native side
                // the next time StructPointer runs CreatePtrToStruct.
                return m_BarcodeInfo;
            }
        }

        /// <summary>
        /// Gets Barcode data.
        /// </summary>
        public BarcodeData[] Data
        {
            get
            {
                // Null when the last Update found no data pointer. The elements hold managed
                // copies, so they stay usable after the native buffers are freed.
                return m_BarcodeData;
            }
        }

        /// <summary>
        /// Barcode reading result.
        /// </summary>
        public class BarcodeInfo
        {
            /// <summary>
            /// A private copy of the struct, not a reference into MF_Barcode. Values move in
            /// through Update and out through Copy.
            /// </summary>
            private MFBarcode.BARCODE_INFO m_Struct;

            /// <summary>
            /// Initialize
            /// </summary>
            internal BarcodeInfo(ref MFBarcode.BARCODE_INFO objStruct)
            {
                // The ref argument is copied here, so the zeroing below changes only this copy.
                m_Struct = objStruct;

                m_Struct.iRet = 0;
                m_Struct.bStatus = 0;
                m_Struct.bDetail = 0;
                m_Struct.dwSymbolMask = 0;
                m_Struct.bDirection = 0;
                m_Struct.bOrigin = 0;
                m_Struct.wStartX = 0;
                m_Struct.wStartY = 0;
                m_Struct.wEndX = 0;
                m_Struct.wEndY = 0;
            }

            /// <summary>
            /// Gets the result of barcode reading.
            /// </summary>
            public ErrorCode Ret
            {
                get
                {
                    return (ErrorCode)m_Struct.iRet;
                }
            }

            /// <summary>
            /// Gets the result of barcode data reading.
            /// </summary>
            public byte Status
            {
                get
                {
                    return m_Struct.bStatus;
                }
            }

            /// <summary>
            /// Gets the detail of barcode data reading error.(0:Bar Recognize Error 1:Quite zone Recognize Error)
            /// </summary>
            public byte Detail
            {
                get
                {
                    return m_Struct.bDetail;
                }
            }

            /// <summary>
            /// Sets and Gets barcode that can be read.
            /// </summary>
            /// <remarks>
            /// Bit       Symbology
            /// 31        Reserved
            /// 30        Reserved
            /// 29        Reserved
            /// 28        Reserved
            /// 27        Reserved
            /// 26        Reserved
            /// 25        Reserved
            /// 24        Reserved
            /// 23        RSS-14                    1=Valid, 0=Ignore
            /// 22        RSS-14 Stacked            1=Valid, 0=Ignore
            /// 21        Reserved
            /// 20        Reserved
            /// 19        EAN 128                   1=Valid, 0=Ignore
            /// 18        Code 32                   1=Valid, 0=Ignore
            /// 17        Reserved
            /// 16        Reserved
            /// 15        ITF-14                    1=Valid, 0=Ignore
            /// 14        Codabar                   1=Valid, 0=Ignore
            /// 13        MSI                       1=Valid, 0=Ignore
            /// 12        JAN8                      1=Valid, 0=Ignore
            /// 11        UPC-E0                    1=Valid, 0=Ignore
            /// 10        Code 93                   1=Valid, 0=Ignore
            /// 9         Code 39 Full (Full ASCII) 1=Valid, 0=Ignore
            /// 8         Plessey                   1=Valid, 0=Ignore
            /// 7         EAN 13                    1=Valid, 0=Ignore
            /// 6         UPC-A                     1=Valid, 0=Ignore
            /// 5         UPC-E1                    1=Valid, 0=Ignore
            /// 4         EAN 8                     1=Valid, 0=Ignore
            /// 3         ITF-6                     1=Valid, 0=Ignore
            /// 2         ITF                       1=Valid, 0=Ignore
            /// 1         Code 39 (Full or Regular) 1=Valid, 0=Ignore
            /// 0         Code 128                  1=Valid, 0=Ignore
            /// </remarks>
            public MfBarcodeSymbol SymbolMask
            {
                get
                {
                    return (MfBarcodeSymbol)m_Struct.dwSymbolMask;
                }
                set
                {
                    m_Struct.dwSymbolMask = (UInt32)value;
                }
            }

            /// <summary>
            /// Sets and Gets a value indicating reading direction of barcode.
            /// </summary>
            public MfBarcodeDirection Direction
            {
                get
                {
                    return (MfBarcodeDirection)m_Struct.bDirection;
                }
                set
                {
                    m_Struct.bDirection = (byte)value;
                }
            }

            /// <summary>
            /// Sets and Gets a value indicating start of reading barcode.
            /// </summary>
            public MfBarcodeOrigin Origin
            {
                get
                {
                    return (MfBarcodeOrigin)m_Struct.bOrigin;
                }
                set
                {
                    m_Struct.bOrigin = (byte)value;
                }
            }

            /// <summary>
            /// Sets and Gets a value indicating X coordinate of starting position of barcode to read.
            /// </summary>
            public int StartX
            {
                get
                {
                    return m_Struct.wStartX;
                }
                set
                {
                    // UInt16 cast: a value outside 0..65535 wraps, e.g. 65536 is stored as 0.
                    m_Struct.wStartX = (UInt16)value;
                }
            }

            /// <summary>
            /// Sets and Gets a value indicating Y coordinate of starting position of barcode to read.
            /// </summary>
            public int StartY
            {
                get
                {
                    return m_Struct.wStartY;
                }
                set
                {
                    m_Struct.wStartY = (UInt16)value;
                }
            }

            /// <summary>
            /// Sets and Gets a value indicating X coordinate of ending position of barcode to read.
            /// </summary>
            public int EndX
            {
                get
                {
                    return m_Struct.wEndX;
                }
                set
                {
                    m_Struct.wEndX = (UInt16)value;
                }
            }

            /// <summary>
            /// Sets and Gets a value indicating Y coordinate of ending position of barcode to read.
            /// </summary>
			public int EndY
            {
                get
                {
                    return m_Struct.wEndY;
                }
                set
                {
                    m_Struct.wEndY = (UInt16)value;
                }
            }

            internal void Copy(ref MFBarcode.BARCODE_INFO objStruct)
            {
                // Writes this object's values into the parent's stInfoN field before the parent is
                // marshalled.
                objStruct = m_Struct;
            }

            internal void Update(ref MFBarcode.BARCODE_INFO objStruct)
            {
                // Takes over the values the native side returned for this entry.
                m_Struct = objStruct;
            }
        }

        /// <summary>
        /// Barcode data.
        /// </summary>
        public class BarcodeData
        {
            /// <summary>
            /// A snapshot of one BARCODE_DATA entry. The payload bytes live in m_Data, not behind
            /// pData.
            /// </summary>
            private MFBarcode.BARCODE_DATA m_Struct;
            private Byte[] m_Data;

            internal BarcodeData(ref MFBarcode.BARCODE_DATA objStruct)
            {
                m_Struct = objStruct;
                // A zero size leaves Data null rather than an empty array, and pData is not read.
                if (m_Struct.dwDataSize != 0)
                {
                    m_Data = new Byte[m_Struct.dwDataSize];
                    // Copies the bytes into managed memory, because Update frees pData right after
                    // this constructor returns.
                    System.Runtime.InteropServices.Marshal.Copy(m_Struct.pData, m_Data, 0, (int)m_Struct.dwDataSize);
                }
            }

            /// <summary>
            /// Gets the barcode that has been read.
            /// </summary>
            public MfBarcodeSymbol Symbol
            {
                get
                {
                    return (MfBarcodeSymbol)m_Struct.dwSymbol;
                }
            }

            /// <summary>
            /// Gets the barcode read direction.
            /// </summary>
            public MfBarcodeDirection Direction
            {
                get
                {
                    return (MfBarcodeDirection)m_Struct.bDirection;
                }
            }

            /// <summary>
            /// Gets X coordinate of starting position of barcode.
            /// </summary>
            public int StartX
            {
                get
                {
                    return m_Struct.wStartX;
                }
            }

            /// <summary>
            /// Gets Y coordinate of starting position of barcode.
            /// </summary>
			public int StartY
            {
                get
                {
                    return m_Struct.wStartY;
                }
            }

            /// <summary>
            /// Gets X coordinate of ending position of barcode.
            /// </summary>
            public int EndX
            {
                get
                {
                    return m_Struct.wEndX;
                }
            }

            /// <summary>
            /// Gets Y coordinate of ending position of barcode.
            /// </summary>
            public int EndY
            {
                get
                {
                    return m_Struct.wEndY;
                }
            }

            /// <summary>
            /// Gets the data of the read barcode.
            /// </summary>
            public Byte[] Data
            {
                get
                {
                    return m_Data;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFBarcode()
        {
            // The block is allocated before m_Struct is initialised. SizeOf depends only on the
            // type, so the default value gives the right size.
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(m_Struct));

            m_Struct = new MF_Barcode();

            // The packed size of MF_Barcode including its five BARCODE_INFO entries; it lets the
            // native side check the layout.
            m_Struct.iSize = Marshal.SizeOf(m_Struct);
            m_Struct.iVersion = MF_BARCODE_VERSION;

            m_Struct.bErrorSelect = 0;
            // Errors eject to the main pocket unless ErrorEject is changed.
            m_Struct.bErrorEject = (byte)MfEject.MF_EJECT_MAIN_POCKET;
            m_Struct.bStamp = 0;
            m_Struct.bCancel = 0;
            m_Struct.dwTargetColor = 0;
            m_Struct.sResolution = 0;
            m_Struct.dwInfoMode = 0;

            // The wrappers must exist before CreatePtrToStruct, because it copies each one into
            // its stInfoN field.
            m_BarcodeInfo[0] = new BarcodeInfo(ref m_Struct.stInfo1);
            m_BarcodeInfo[1] = new BarcodeInfo(ref m_Struct.stInfo2);
            m_BarcodeInfo[2] = new BarcodeInfo(ref m_Struct.stInfo3);
            m_BarcodeInfo[3] = new BarcodeInfo(ref m_Struct.stInfo4);
            m_BarcodeInfo[4] = new BarcodeInfo(ref m_Struct.stInfo5);

            m_Struct.bDataCount = 0;
            // No data buffer is owned yet. CreatePtrToStruct and the finalizer free buffers only
            // when this is non-zero.
            m_Struct.lpData = IntPtr.Zero;

            // A write followed by a read-back, so the managed and unmanaged copies agree before
            // first use.
            CreatePtrToStruct();
            Update();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MFBarcode()
        {
            // Releases a data buffer still referenced at finalization: each entry's pData first,
            // then the array that holds the entries.
            if (m_Struct.lpData != IntPtr.Zero)
			{
                MFBarcode.BARCODE_DATA barcode_data = new MFBarcode.BARCODE_DATA();
                IntPtr ptrWork = m_Struct.lpData;

                for (int i = 0; i < m_Struct.bDataCount; i++)
                {
                    Marshal.PtrToStructure(ptrWork, barcode_data);
                    Marshal.FreeHGlobal(barcode_data.pData);
                    // Advances by the packed entry size. ToInt64 keeps the pointer arithmetic
                    // correct for 64-bit addresses.
                    ptrWork = new IntPtr(ptrWork.ToInt64() + Marshal.SizeOf(barcode_data));
                }
                Marshal.FreeHGlobal(m_Struct.lpData);
                m_Struct.lpData = IntPtr.Zero;
                m_Struct.bDataCount = 0;
            }
        }

        /// <summary>
        /// Update Barcode Information
        /// </summary>
        internal override void Update()
        {
            // Replaces every managed field, including iRet, with what the native call left in
            // unmanaged memory.
            m_Struct = (MF_Barcode)Marshal.PtrToStructure(m_ptrToStruct, typeof(MFBarcode.MF_Barcode));

            // Pushes the returned read results into the wrappers exposed by Info.
            m_BarcodeInfo[0].Update(ref m_Struct.stInfo1);
            m_BarcodeInfo[1].Update(ref m_Struct.stInfo2);
            m_BarcodeInfo[2].Update(ref m_Struct.stInfo3);
            m_BarcodeInfo[3].Update(ref m_Struct.stInfo4);
            m_BarcodeInfo[4].Update(ref m_Struct.stInfo5);

            // Cleared first, so Data is null whenever no data pointer was returned.
            m_BarcodeData = null;

            if (m_Struct.lpData != IntPtr.Zero)
            {
                // One wrapper per reported entry. A count of 0 with a non-zero pointer yields an
                // empty array.
                m_BarcodeData = new BarcodeData[m_Struct.bDataCount];
                IntPtr ptrWork = m_Struct.lpData;
                for (int i = 0; i < m_Struct.bDataCount; i++)
                {
                    MFBarcode.BARCODE_DATA barcode_data = (MFBarcode.BARCODE_DATA)Marshal.PtrToStructure(ptrWork, typeof(MFBarcode.BARCODE_DATA));
                    // The payload is copied out before the next line frees pData. Swapping the two
                    // lines would read freed memory.
                    m_BarcodeData[i] = new BarcodeData(ref barcode_data);
                    Marshal.FreeHGlobal(barcode_data.pData);
                    ptrWork = new IntPtr(ptrWork.ToInt64() + Marshal.SizeOf(barcode_data));
                }
                // The array is freed only after all of its entries have been read from it.
                Marshal.FreeHGlobal(m_Struct.lpData);
                m_Struct.lpData = IntPtr.Zero;
                m_Struct.bDataCount = 0;
                // Writes the cleared pointer and count back, so no later read or call sees the
                // freed buffers.
                Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
            }
        }

        /// <summary>
        /// Create pointer of struct
        /// </summary>
        internal override void CreatePtrToStruct()
        {
            // Copies the wrapper values into the struct before it is marshalled, so edits made
            // through Info reach the native side.
            m_BarcodeInfo[0].Copy(ref m_Struct.stInfo1);
            m_BarcodeInfo[1].Copy(ref m_Struct.stInfo2);
            m_BarcodeInfo[2].Copy(ref m_Struct.stInfo3);
            m_BarcodeInfo[3].Copy(ref m_Struct.stInfo4);
            m_BarcodeInfo[4].Copy(ref m_Struct.stInfo5);

            // Releases any leftover data buffer, so the struct is sent with no data pointer and a
            // zero count.
            if (m_Struct.lpData != IntPtr.Zero)
            {
                MFBarcode.BARCODE_DATA barcode_data = new MFBarcode.BARCODE_DATA();
                IntPtr ptrWork = m_Struct.lpData;

                for (int i = 0; i < m_Struct.bDataCount; i++)
                {
                    Marshal.PtrToStructure(ptrWork, barcode_data);
                    Marshal.FreeHGlobal(barcode_data.pData);
                    ptrWork = new IntPtr(ptrWork.ToInt64() + Marshal.SizeOf(barcode_data));
                }
                Marshal.FreeHGlobal(m_Struct.lpData);
                m_Struct.lpData = IntPtr.Zero;
                m_Struct.bDataCount = 0;
            }
            // fDeleteOld is false: the previous unmanaged contents are overwritten without
            // releasing anything they referenced.
            Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
        }
    }
}
