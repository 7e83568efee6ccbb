using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Ink ASB: status bits of the ink mechanism.
    /// Every bit lies within the mask MFDevice applies (INKASBMASK).
    /// </summary>
    [Flags]
    public enum InkASB : short
    {
        INK_ASB_OK              = 0x0000,   // No status bit set
        INK_ASB_NEAR_END        = 0x0001,   // Ink near end (1st color)
        INK_ASB_END             = 0x0002,   // Ink end (1st color)
        INK_ASB_NO_CARTRIDGE    = 0x0004,   // No ink cartridge
        INK_ASB_NO_CARTRIDGE2   = 0x0008,   // No ink cartridge (2nd color)
        INK_ASB_CLEANING        = 0x0020,   // Head cleaning in progress
        INK_ASB_NEAR_END2       = 0x0100,   // Ink near end (2nd color)
        INK_ASB_END2            = 0x0200,   // Ink end (2nd color)
    };
}
