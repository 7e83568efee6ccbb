/*
 * Describes a printer device font by writing font type, size and attribute bits into the
 * decoration struct inherited from MFDecorate. The attribute is split into fields: bit 0x1 is
 * bold, mask 0x30 is underline, mask 0x300 is color and bit 0x1000 is reverse, and each property
 * reads or rewrites only its own bits. Every constructor overload hands its arguments to init,
 * filling omitted ones with no underline, not bold, default color and no reverse.
 */
using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Replesents Font setting
    /// </summary>
    public class MFDeviceFont : MFDecorate
    {
        /// <summary>
        /// Specifies the kind of font (There are 2 kind of font).
        /// </summary>
        /// <remarks>
        /// MF_PRINT_FONT_A
        /// MF_PRINT_FONT_B
        /// </remarks>
        public FontType Font
        {
            get
            {
                return (FontType)m_Struct.wFont;
            }
            set
            {
                m_Struct.wFont = (UInt16)value;
            }
        }

        /// <summary>
        /// Specifies the font size.
        /// </summary>
        public FontScale Size
        {
            get
            {
                return (FontScale)m_Struct.wFontSize;
            }
            set
            {
                m_Struct.wFontSize = (UInt16)value;
            }
        }

        /// <summary>
        /// Specifies the Underline.
        /// </summary>
        /// <remarks>
        /// MF_PRINT_NO_UNDERLINE
        /// MF_PRINT_UNDERLINE1
        /// MF_PRINT_UNDERLINE2
        /// </remarks>
        public UnderlineType Underline
        {
            get
            {
                // Masking with 0x030 drops the bold, color and reverse bits, so an attribute of
                // 0x1031 reads back as 0x30.
                return (UnderlineType)((Int32)(m_Struct.dwAttribute) & 0x030);
            }
            set
            {
                // Clears the underline bits before ORing in the new value so a previous underline
                // choice does not linger; the bold, color and reverse bits are kept.
                m_Struct.dwAttribute = (m_Struct.dwAttribute & ~0x030) | (int)value;
            }
        }

        /// <summary>
        /// Specifies the width style of characters.
        /// </summary>
        /// <remarks>
        /// MF_PRINT_DEFAULT
        /// MF_PRINT_BOLD
        /// </remarks>
        public bool Bold
        {
            get
            {
                // Bold is the lowest attribute bit; comparing with 0x00001 tests only that bit.
                return (m_Struct.dwAttribute & 0x00001) == 0x00001;
            }
            set
            {
                // Setting or clearing bit 0x00001 leaves the other bits intact: 0x1000 becomes
                // 0x1001 when set and returns to 0x1000 when cleared.
                if (value)
                {
                    m_Struct.dwAttribute |= 0x00001;
                }
                else
                {
                    m_Struct.dwAttribute &= ~0x00001;
                }
            }
        }

        /// <summary>
        /// Specifies the color of character.
        /// </summary>
        /// <remarks>
        /// MF_PRINT_DEFAULT_COLOR
        /// MF_PRINT_BLACK
        /// </remarks>
        public PrintColor Color
        {
            get
            {
                // Returns only the bits under mask 0x300, the same bits the setter below replaces.
                return (PrintColor)(m_Struct.dwAttribute & 0x300);
            }
            set
            {
                // Same clear-then-OR pattern as Underline, applied to mask 0x300.
                m_Struct.dwAttribute = (m_Struct.dwAttribute & ~0x300) | (int)value;
            }
        }

        /// <summary>
        /// Specifies the font style
        /// </summary>
        public bool Reverse
        {
            get
            {
                return (m_Struct.dwAttribute & 0x01000) == 0x01000;
            }
            set
            {
                // Reverse sits at bit 0x01000, so it is toggled without touching the color or
                // underline masks.
                if (value)
                {
                    m_Struct.dwAttribute |= 0x01000;
                }
                else
                {
                    m_Struct.dwAttribute &= ~0x01000;
                }
            }
        }

        /// <summary>
        /// Builds the attribute in one expression by ORing the underline and color values with
        /// 0x00001 when bold and 0x01000 when reverse; with underline and color values of zero,
        /// bold plus reverse gives 0x1001.
        /// </summary>
        private void init(FontType font, FontScale size, UnderlineType underline, Boolean bold, PrintColor color, bool reverse)
        {
            m_Struct.wFont = (UInt16)font;
            m_Struct.wFontSize = (UInt16)size;
            m_Struct.dwAttribute = (int)underline | (int)color | (bold ? 0x00001 : 0) | (reverse ? 0x01000 : 0);
            // Keeps the font name pointer zero so the MFDecorate finalizer has nothing to free for
            // a device font.
            m_Struct.szFontName = IntPtr.Zero;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, UnderlineType underline, Boolean bold, PrintColor color, bool reverse)
        {
            // The MFDecorate constructor runs first, allocating the unmanaged block that
            // CreatePtrToStruct later fills.
            init(font, size, underline, bold, color, reverse);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, UnderlineType underline, Boolean bold, PrintColor color)
        {
            // Overloads that omit trailing arguments fill them with reverse false, then the
            // default color, then not bold.
            init(font, size, underline, bold, color, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, UnderlineType underline, Boolean bold)
        {
            init(font, size, underline, bold, PrintColor.MF_PRINT_DEFAULT, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, UnderlineType underline)
        {
            init(font, size, underline, false, PrintColor.MF_PRINT_DEFAULT, false);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, Boolean bold, PrintColor color, bool reverse)
        {
            // Overloads without an underline argument pass MF_PRINT_NO_UNDERLINE in its place.
            init(font, size, UnderlineType.MF_PRINT_NO_UNDERLINE, bold, color, reverse);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, Boolean bold, PrintColor color)
        {
            init(font, size, UnderlineType.MF_PRINT_NO_UNDERLINE, bold, color, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, Boolean bold)
        {
            init(font, size, UnderlineType.MF_PRINT_NO_UNDERLINE, bold, PrintColor.MF_PRINT_DEFAULT, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, PrintColor color, bool reverse)
        {
            init(font, size, UnderlineType.MF_PRINT_NO_UNDERLINE, false, color, reverse);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size, PrintColor color)
        {
            init(font, size, UnderlineType.MF_PRINT_NO_UNDERLINE, false, color, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont(FontType font, FontScale size)
        {
            init(font, size, UnderlineType.MF_PRINT_NO_UNDERLINE, false, PrintColor.MF_PRINT_DEFAULT, false);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MFDeviceFont()
        {
            // The parameterless form picks font A at size W1_H1 with every attribute option off or
            // at its default.
            init(FontType.MF_PRINT_FONT_A, FontScale.MF_PRINT_FONT_W1_H1, UnderlineType.MF_PRINT_NO_UNDERLINE, false, PrintColor.MF_PRINT_DEFAULT, false);
        }
    }
}
