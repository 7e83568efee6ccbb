using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// ASB (Automatic Status Back): status bits of the printing device.
    /// Every bit lies within the mask MFDevice applies (ASBMASK).
    /// </summary>
    [Flags]
    public enum ASB
    {
        ASB_OK                  = 0x00000000,   // No status bit set
        ASB_NO_RESPONSE         = 0x00000001,   // No response from the device
        ASB_PRINT_SUCCESS       = 0x00000002,   // Printing completed
        ASB_DRAWER_KICK         = 0x00000004,   // Drawer kick-out connector pin 3 is high
        ASB_OFF_LINE            = 0x00000008,   // Off line
        ASB_COVER_OPEN          = 0x00000020,   // Cover is open
        ASB_PAPER_FEED          = 0x00000040,   // Paper is being fed by the feed button
        ASB_WAIT_ON_LINE        = 0x00000100,   // Waiting to be on line
        ASB_PANEL_SWITCH        = 0x00000200,   // Panel switch is pressed
        ASB_MECHANICAL_ERR      = 0x00000400,   // Mechanical error
        ASB_AUTOCUTTER_ERR      = 0x00000800,   // Auto cutter error
        ASB_UNRECOVER_ERR       = 0x00002000,   // Unrecoverable error
        ASB_AUTORECOVER_ERR     = 0x00004000,   // Automatically recoverable error
        ASB_RECEIPT_NEAR_END    = 0x00010000,   // Roll paper near end
        ASB_RECEIPT_END         = 0x00040000,   // Roll paper end
        ASB_SLIP_TOF            = 0x00200000,   // Slip top of form not detected
        ASB_SLIP_BOF            = 0x00400000,   // Slip bottom of form not detected
        ASB_SLIP_SELECTED       = 0x01000000,   // Slip is selected
        ASB_PRINT_SLIP          = 0x02000000,   // Slip can be printed
        ASB_VALIDATION_SELECTED = 0x04000000,   // Validation is selected
        ASB_PRINT_VALIDATION    = 0x08000000,   // Validation can be printed
        ASB_VALIDATION_TOF      = 0x20000000,   // Validation top of form not detected
        ASB_VALIDATION_BOF      = 0x40000000,   // Validation bottom of form not detected
    };
}
