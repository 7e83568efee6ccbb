using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Settings for the IQA test
    /// </summary>
    public class MFIqa : MF
    {
        /// <summary>
        /// MF_Iqa structure version
        /// </summary>
        private const Int32 MF_IQA_VERSION01 = 0x0101;

        /// <summary>
        /// Structure for IQA test (version 1)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Iqa01
        {
            /// <summary>
            /// Structure size
            /// </summary>
            internal Int32 iSize;

            /// <summary>
            /// Structure version
            /// </summary>
            internal Int32 iVersion;

            /// <summary>
            /// Decide whether microfilm errors processed as a sthopper error
            /// </summary>
            internal Byte bErrorSelect;

            /// <summary>
            /// Decide whether the ejected document is terminated
            /// </summary>
            internal Byte bErrorEject;

            /// <summary>
            /// Decide whether stamping is performed or not
            /// </summary>
            internal Byte bStamp;

            /// <summary>
            /// Decide whether canceling is performed or not
            /// </summary>
            internal Byte bCancel;

            /// <summary>
            /// "Test Image" function
            /// </summary>
            internal Byte bTestImage;

            /// <summary>
            /// Format of image
            /// </summary>
            internal Byte bImageFormat;

            /// <summary>
            /// Color depth of image
            /// </summary>
            internal Byte bColorDepth;

            /// <summary>
            /// Threshold value
            /// </summary>
            internal SByte bThreshold;

            /// <summary>
            /// Color used to scan
            /// </summary>
            internal Byte bColor;

            /// <summary>
            /// Border order
            /// </summary>
            internal Byte bExOption;

            /// <summary>
            /// Sampling resolution
            /// </summary>
            internal Int16 sResolution;

            /// <summary>
            /// "Undersize" test function
            /// </summary>
            internal Byte bUndersize;

            /// <summary>
            /// "Oversize" test function
            /// </summary>
            internal Byte bOversize;

            /// <summary>
            /// "MINCompressed" test function
            /// </summary>
            internal Byte bMincompressed;

            /// <summary>
            /// "MAXCompressed" test function
            /// </summary>
            internal Byte bMaxcompressed;

            /// <summary>
            /// "Front/Rear" test function
            /// </summary>
            internal Byte bFront_rear;

            /// <summary>
            /// "TooLight" test function
            /// </summary>
            internal Byte bToolight;

            /// <summary>
            /// "TooDark" test function
            /// </summary>
            internal Byte bToodark;

            /// <summary>
            /// "Streaks" test function
            /// </summary>
            internal Byte bStreaks;

            /// <summary>
            /// "Noise" test function
            /// </summary>
            internal Byte bNoise;

            /// <summary>
            /// "Focus" test function
            /// </summary>
            internal Byte bFocus;

            /// <summary>
            /// "Corners" test function
            /// </summary>
            internal Byte bCorners;

            /// <summary>
            /// "Edges" test function
            /// </summary>
            internal Byte bEdges;

            /// <summary>
            /// "Framing" test function
            /// </summary>
            internal Byte bFraming;

            /// <summary>
            /// "Skew" test function
            /// </summary>
            internal Byte bSkew;

            /// <summary>
            /// "Carbon" test function
            /// </summary>
            internal Byte bCarbon;

            /// <summary>
            /// "Piggyback" test function
            /// </summary>
            internal Byte bPiggyback;

            /// <summary>
            /// "PartialImage" test function
            /// </summary>
            internal Byte bPartialImage;
        }

        /// <summary>
        /// MF_Iqa structure
        /// </summary>
        private MF_Iqa01 m_Struct;

        /// <summary>
        /// Gets the MF_Iqa structure version
        /// </summary>
        public Int32 Version
        {
            get { return m_Struct.iVersion; }
        }

        /// <summary>
        /// Gets or sets whether microfilm errors are processed as a sthopper error
        /// </summary>
        public MfErrorSelect ErrorSelect
        {
            get { return (MfErrorSelect)m_Struct.bErrorSelect; }
            // The enum value is cast to a byte with no range check. In the default unchecked
            // context, anything above 255 keeps only its low eight bits; the other byte-backed
            // setters behave the same way.
            set { m_Struct.bErrorSelect = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the terminated state when ejecting document at error
        /// </summary>
        public MfEject ErrorEject
        {
            get { return (MfEject)m_Struct.bErrorEject; }
            set { m_Struct.bErrorEject = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets whether stamping is performed or not
        /// </summary>
        public MfStamp Stamp
        {
            get { return (MfStamp)m_Struct.bStamp; }
            set { m_Struct.bStamp = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets whether the canceling scan is performed or not
        /// </summary>
        public MfCancel Cancel
        {
            get { return (MfCancel)m_Struct.bCancel; }
            set { m_Struct.bCancel = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the image returned in the "Test Image" function
        /// </summary>
        public MfIqaTestImage TestImage
        {
            get { return (MfIqaTestImage)m_Struct.bTestImage; }
            set { m_Struct.bTestImage = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the file format
        /// </summary>
        public Format ImageFormat
        {
            get { return (Format)m_Struct.bImageFormat; }
            set { m_Struct.bImageFormat = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the color depth of image
        /// </summary>
        public ColorDepth ColorDepth
        {
            get { return (ColorDepth)m_Struct.bColorDepth; }
            set { m_Struct.bColorDepth = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the threshold value
        /// </summary>
        public Double Threshold
        {
            // The raw signed byte maps -127..127 onto -1.0..1.0. For example, 127 gives 1.0 and
            // -64 gives about -0.504.
            get { return (Double)m_Struct.bThreshold / 127.0; }
            set
            {
                // Infinities and values outside -1.0..1.0 are dropped without an error, and the
                // previous threshold stays in place.
                if ((Double.IsInfinity(value)) || (value < -1.0) || (1.0 < value)) { return; }
                // NaN fails every comparison, so it passes the range check above. It is stored as
                // -128, a raw value no in-range input produces, and reads back as about -1.008.
                // Other inputs are truncated toward zero: 0.5 gives 63.5, stored as 63, which
                // reads back as 63/127, about 0.496.
                m_Struct.bThreshold = (Double.IsNaN(value)) ? SByte.MinValue : (SByte)(value * 127.0);
            }
        }

        /// <summary>
        /// Gets or sets the color of image
        /// </summary>
        public Color Color
        {
            get { return (Color)m_Struct.bColor; }
            set { m_Struct.bColor = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the border order of image
        /// </summary>
        public ExOption ExOption
        {
            get { return (ExOption)m_Struct.bExOption; }
            set { m_Struct.bExOption = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the sampling resolution of image
        /// </summary>
        public MfScanDpi Resolution
        {
            get { return (MfScanDpi)m_Struct.sResolution; }
            // Stored as Int16, so a value above 32767 wraps to a negative number in the default
            // unchecked context.
            set { m_Struct.sResolution = (Int16)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Undersize" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Undersize
        {
            get { return (MfIqaTest)m_Struct.bUndersize; }
            set { m_Struct.bUndersize = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Oversize" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Oversize
        {
            get { return (MfIqaTest)m_Struct.bOversize; }
            set { m_Struct.bOversize = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "MINCompressed" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Mincompressed
        {
            get { return (MfIqaTest)m_Struct.bMincompressed; }
            set { m_Struct.bMincompressed = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "MAXCompressed" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Maxcompressed
        {
            get { return (MfIqaTest)m_Struct.bMaxcompressed; }
            set { m_Struct.bMaxcompressed = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Front/Rear not same" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Front_rear
        {
            get { return (MfIqaTest)m_Struct.bFront_rear; }
            set { m_Struct.bFront_rear = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "TooLight" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Toolight
        {
            get { return (MfIqaTest)m_Struct.bToolight; }
            set { m_Struct.bToolight = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "TooDark" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Toodark
        {
            get { return (MfIqaTest)m_Struct.bToodark; }
            set { m_Struct.bToodark = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Streaks" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Streaks
        {
            get { return (MfIqaTest)m_Struct.bStreaks; }
            set { m_Struct.bStreaks = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Noise" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Noise
        {
            get { return (MfIqaTest)m_Struct.bNoise; }
            set { m_Struct.bNoise = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Focus" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Focus
        {
            get { return (MfIqaTest)m_Struct.bFocus; }
            set { m_Struct.bFocus = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Corners" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Corners
        {
            get { return (MfIqaTest)m_Struct.bCorners; }
            set { m_Struct.bCorners = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Edges" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Edges
        {
            get { return (MfIqaTest)m_Struct.bEdges; }
            set { m_Struct.bEdges = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Framing" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Framing
        {
            get { return (MfIqaTest)m_Struct.bFraming; }
            set { m_Struct.bFraming = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Skew" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Skew
        {
            get { return (MfIqaTest)m_Struct.bSkew; }
            set { m_Struct.bSkew = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Carbon" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Carbon
        {
            get { return (MfIqaTest)m_Struct.bCarbon; }
            set { m_Struct.bCarbon = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "Piggyback" error is detected by IQA processing
        /// </summary>
        public MfIqaTest Piggyback
        {
            get { return (MfIqaTest)m_Struct.bPiggyback; }
            set { m_Struct.bPiggyback = (Byte)value; }
        }

        /// <summary>
        /// Gets or sets the behavior when "PartialImage" error is detected by IQA processing
        /// </summary>
        public MfIqaTest PartialImage
        {
            get { return (MfIqaTest)m_Struct.bPartialImage; }
            set { m_Struct.bPartialImage = (Byte)value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFIqa()
        {
            // Sizing from the default value works because the marshalled size depends only on the
            // layout, not on field contents. With Pack = 1 there is no padding: 8 bytes for the
            // two Int32 fields, 10 single bytes, 2 for the resolution and 17 test bytes make 37
            // bytes.
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(m_Struct));

            m_Struct = new MF_Iqa01();
            // Set from the same Marshal.SizeOf call as the allocation, so it always matches the
            // buffer length.
            m_Struct.iSize = Marshal.SizeOf(m_Struct);
            // Version is written only here; no setter exists, so it always reports the constant
            // for this layout.
            m_Struct.iVersion = MF_IQA_VERSION01;
            // Every IQA test below starts disabled. Only error handling, stamping, test image,
            // format, depth, color, border order and resolution get active defaults.
            m_Struct.bErrorSelect = (Byte)MfErrorSelect.MF_ERROR_SELECT_DETECT;
            m_Struct.bErrorEject = (Byte)MfEject.MF_EJECT_SUB_POCKET;
            m_Struct.bStamp = (Byte)MfStamp.MF_STAMP_ENABLE;
            m_Struct.bCancel = (Byte)MfCancel.MF_CANCEL_DISABLE;
            m_Struct.bTestImage = (Byte)MfIqaTestImage.MF_IQA_TESTIMAGE_BY_STRUCTURE;
            m_Struct.bImageFormat = (Byte)Format.EPS_BI_SCN_TIFF;
            m_Struct.bColorDepth = (Byte)ColorDepth.EPS_BI_SCN_24BIT;
            // Zero reads back through Threshold as 0.0.
            m_Struct.bThreshold = 0;
            m_Struct.bColor = (Byte)Color.EPS_BI_SCN_COLOR;
            m_Struct.bExOption = (Byte)ExOption.EPS_BI_SCN_SHARP;
            m_Struct.sResolution = (Int16)MfScanDpi.MF_SCAN_DPI_200;
            m_Struct.bUndersize = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bOversize = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bMincompressed = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bMaxcompressed = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bFront_rear = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bToolight = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bToodark = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bStreaks = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bNoise = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bFocus = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bCorners = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bEdges = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bFraming = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bSkew = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bCarbon = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bPiggyback = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;
            m_Struct.bPartialImage = (Byte)MfIqaTest.MF_IQA_TEST_DISABLE;

            // Property setters change only the managed copy, so this call has to run before the
            // unmanaged buffer sees their values. Here it fills the buffer, which AllocCoTaskMem
            // leaves uninitialized.
            CreatePtrToStruct();

            // Reads the buffer back into m_Struct, so right after construction the managed and
            // unmanaged copies match.
            Update();
        }

        /// <summary>
        /// Updates the content of structure
        /// </summary>
        internal override void Update()
        {
            // Replaces the whole managed copy, so any setter changes not yet pushed with
            // CreatePtrToStruct are lost.
            m_Struct = (MF_Iqa01)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_Iqa01));
        }

        /// <summary>
        /// Updates the content of structure that is managed
        /// </summary>
        internal override void CreatePtrToStruct()
        {
            // false means the old buffer contents are not freed first. The struct holds only value
            // fields, so there is nothing to free, and the first call runs on uninitialized
            // memory.
            Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
        }
    }
}
