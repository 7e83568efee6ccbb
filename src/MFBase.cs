using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class defines Mivolix Media Function Parameter.
    /// </summary>
    public class MFBase : MF
    {
        /// <summary>
        /// This structure defines information of MF.MF_BASE_VERSION01.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        internal struct MF_Base
        {
            /// <summary>
            /// Pack = 1 with no padding, so this order must match the native layout. iSize is set
            /// from Marshal.SizeOf in the constructor.
            /// </summary>
            internal int iSize;
            internal int iVersion;
            internal int iRet;
            internal uint dwNotifyType;
            internal int dwTimeout;
            internal IntPtr lphNotifyEvent;
            internal IntPtr hProgressWnd;
            internal ushort wErrorEject;
            /// <summary>
            /// Exactly MF_BUZZER_TYPE_MAX bytes inline. The unmarshalled arrays therefore have
            /// three elements, indexed by MfBuzzerType.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_BUZZER_TYPE_MAX)]
            internal byte[] bBuzzerHz;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_BUZZER_TYPE_MAX)]
            internal byte[] bBuzzerCount;
            internal byte bUseNVMemory;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal char[] cPortName;
            internal ushort wSuccessEject;
        }

        /// <summary>
        /// NotifyEvent
        /// </summary>
        internal IntPtr NotifyEvent
        {
            get
            {
                // Reads the unmanaged copy first, so the pointer is the one the native side
                // stored.
                this.Update();
                if (m_Struct.lphNotifyEvent == IntPtr.Zero)
                {
                    return IntPtr.Zero;
                }
                // lphNotifyEvent points to the handle itself, so the handle is read through it. A
                // null pointer yields IntPtr.Zero.
                return (IntPtr)Marshal.ReadInt32(m_Struct.lphNotifyEvent);
            }
        }

        /// <summary>
        /// This MFBuzzerHz class is to access Hz property.
        /// </summary>
        public class BuzzerHzClass
        {
            private MFBase mf;
            internal BuzzerHzClass(MFBase mf)
            {
                this.mf = mf;
            }

            /// <summary>
            /// Hz
            /// </summary>
            public MfBuzzerHz this[MfBuzzerType Type]
            {
                get
                {
                    // The index is the enum value cast to int and must be 0..2. Anything else
                    // throws IndexOutOfRangeException.
                    return (MfBuzzerHz)mf.m_Struct.bBuzzerHz[(int)Type];
                }
                set
                {
                    // Changes only the managed struct. The value reaches the native side on the
                    // next StructPointer access.
                    mf.m_Struct.bBuzzerHz[(int)Type] = (byte)value;
                }
            }
        }

        /// <summary>
        /// This MFBuzzerCount class is to access Count property.
        /// </summary>
        public class BuzzerCountClass
        {
            private MFBase mf;

            internal BuzzerCountClass(MFBase mf)
            {
                this.mf = mf;
            }

            /// <summary>
            /// Count
            /// </summary>
            public MfBuzzerCount this[MfBuzzerType Type]
            {
                get
                {
                    return (MfBuzzerCount)mf.m_Struct.bBuzzerCount[(int)Type];
                }
                set
                {
                    mf.m_Struct.bBuzzerCount[(int)Type] = (byte)value;
                }
            }
        }

        /// <summary>
        /// Sent in iVersion and exposed by Version.
        /// </summary>
        private const int MF_BASE_VERSION01 = 0x00000101;
        private const int MF_BUZZER_TYPE_MAX = 3;

        // dwNotifyType of MF_Base
        private const uint MF_BASE_MESSAGE_NO_MESSAGE = 0x00000001;
        /// <summary>
        /// The only notify type ever sent, because CreatePtrToStruct forces it on every call.
        /// </summary>
        private const uint MF_BASE_MESSAGE_EVENT = 0x00000002;

        /// <summary>
        /// When the error or warning has occurred, specifies the buzzer frequency from top, bottom and the printer.
        /// Unit:Hz
        /// </summary>
        public BuzzerHzClass BuzzerHz;

        /// <summary>
        /// When the error or warning has occurred, specifies the number of beeps from the top, bottom, and the printer.
        /// </summary>
        public BuzzerCountClass BuzzerCount;

        private MF_Base m_Struct;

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
                return (ErrorCode)m_Struct.iRet;
            }
        }

        /// <summary>
        /// Gets and Sets the time out time of each MF function.
        /// Unit:milli second
        /// </summary>
        public int Timeout
        {
            get
            {
                return m_Struct.dwTimeout;
            }
            set
            {
                m_Struct.dwTimeout = value;
            }
        }

        /// <summary>
        /// Gets and Sets the causes when eject is performed due to an error or warning.
        /// </summary>
        public MfEjectType ErrorEject
        {
            get
            {
                return (MfEjectType)m_Struct.wErrorEject;
            }
            set
            {
                m_Struct.wErrorEject = (ushort)value;
            }
        }

        /// <summary>
        /// Gets and Sets a value that indicatlly whether or not use NVMemory.
        /// </summary>
        /// <remarks>
        /// MF_NVMEMORY_USE
        /// MF_NVMEMORY_NOT_USE
        /// </remarks>
        public MfNVMemory UseNVMemory
        {
            get
            {
                return (MfNVMemory)m_Struct.bUseNVMemory;
            }
            set
            {
                m_Struct.bUseNVMemory = (byte)value;
            }
        }

        /// <summary>
        /// Gets the printer port name used by the driver.
        /// </summary>
        public string PortName
        {
            get
            {
                // Trailing NULs are removed, e.g. four characters followed by 252 NULs give a
                // four-character string. A NUL in the middle keeps whatever follows it.
                return new String(m_Struct.cPortName).TrimEnd('\0');
            }
        }

        /// <summary>
        /// Gets and Sets which part would eject when the reading operation is completed normally.
        /// </summary>
        /// <remarks>
        /// MF_EJECT_TOP
        /// MF_EJECT_BOTTOM
        /// MF_EJECT_FRONT
        /// MF_EJECT_REAR
        /// MF_EJECT_PR
        /// </remarks>
        public MfEjectType SuccessEject
        {
            get
            {
                return (MfEjectType)m_Struct.wSuccessEject;
            }
            set
            {
                m_Struct.wSuccessEject = (ushort)value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFBase()
        {
            // Allocated before m_Struct is set. The size depends only on the type, not on the
            // field values.
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(m_Struct));

            // The indexers hold this object rather than the arrays, so they still see the current
            // arrays after Update replaces m_Struct.
            BuzzerHz = new BuzzerHzClass(this);
            BuzzerCount = new BuzzerCountClass(this);

            m_Struct = new MF_Base();

            m_Struct.iSize = Marshal.SizeOf(m_Struct);
            m_Struct.iVersion = MF_BASE_VERSION01;
            m_Struct.iRet = 0;
            m_Struct.wErrorEject = (ushort)MfEjectType.MF_EXIT_ERROR_RELEASE;
            m_Struct.dwNotifyType = MF_BASE_MESSAGE_EVENT;

            // The write and read-back make the unmarshaller create the buzzer arrays with their
            // fixed length of three.
            CreatePtrToStruct();
            Update();
        }

        /// <summary>
        /// Updates data by Struct member
        /// </summary>
        internal override void Update()
        {
            // Replaces the whole struct, so managed edits not yet sent through StructPointer are
            // lost.
            m_Struct = (MF_Base)Marshal.PtrToStructure(m_ptrToStruct, typeof(MFBase.MF_Base));
        }

        /// <summary>
        /// Creates pointer by Struct member
        /// </summary>
        internal override void CreatePtrToStruct()
        {
            // Forced on every write, so the struct is never sent with any other notify type.
            m_Struct.dwNotifyType = MF_BASE_MESSAGE_EVENT;
            Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
        }
    }
}
