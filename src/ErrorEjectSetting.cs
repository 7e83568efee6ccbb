using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// What the device does with a document that has the selected error in continuous scanning.
    /// </summary>
    public enum ErrorEjectSetting
    {
        ERROREJECT_STOP                 = 0x00, // (0) Eject to the sub pocket and stop scanning
        ERROREJECT_CONTINUE_MAIN_POCKET = 0x01, // (1) Eject to the main pocket and go on
        ERROREJECT_CONTINUE_SUB_POCKET  = 0x02, // (2) Eject to the sub pocket and go on
    };
}
