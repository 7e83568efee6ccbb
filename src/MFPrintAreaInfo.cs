using System;
using System.Runtime.InteropServices;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// This class defines one template print area (SetTemplatePrintArea).
    /// </summary>
    public class MFPrintAreaInfo : MF
    {
        /// <summary>
        /// This structure defines a print area.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_PrintAreaInfo
        {
            internal UInt16 wOriginX;
            internal UInt16 wOriginY;
            internal UInt16 wWidth;
            internal UInt16 wHeight;
            internal byte bMeasure;
            internal UInt16 wRotate;
        }

        private MF_PrintAreaInfo m_Struct;

        /// <summary>
        /// Gets and Sets the horizontal position of the area.
        /// </summary>
        public int OriginX
        {
            get { return m_Struct.wOriginX; }
            set { m_Struct.wOriginX = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the vertical position of the area.
        /// </summary>
        public int OriginY
        {
            get { return m_Struct.wOriginY; }
            set { m_Struct.wOriginY = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the width of the area.
        /// </summary>
        public int Width
        {
            get { return m_Struct.wWidth; }
            set { m_Struct.wWidth = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the height of the area.
        /// </summary>
        public int Height
        {
            get { return m_Struct.wHeight; }
            set { m_Struct.wHeight = (UInt16)value; }
        }

        /// <summary>
        /// Gets and Sets the unit of position and size.
        /// </summary>
        public ImageMeasure Measure
        {
            get { return (ImageMeasure)m_Struct.bMeasure; }
            set { m_Struct.bMeasure = (byte)value; }
        }

        /// <summary>
        /// Gets and Sets the rotation of what is printed in the area.
        /// </summary>
        public ImageRotate Rotate
        {
            get { return (ImageRotate)m_Struct.wRotate; }
            set { m_Struct.wRotate = (UInt16)value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFPrintAreaInfo()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(MF_PrintAreaInfo)));
            CreatePtrToStruct();
        }

        /// <summary>
        /// Updates data by Struct member
        /// </summary>
        internal override void Update()
        {
            m_Struct = (MF_PrintAreaInfo)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_PrintAreaInfo));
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
