using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// The error of continuous scanning whose eject is selected by SelectErrorEjectAtContinuously.
    /// </summary>
    public enum ErrorEjectError
    {
        ERROREJECT_MICR_NODATA      = 0x01, // (1) No MICR line was read
        ERROREJECT_MICR_BADDATA     = 0x02, // (2) The MICR line could not be parsed
        ERROREJECT_IQA              = 0x03, // (3) The image did not pass the IQA tests
        ERROREJECT_BARCODE_NODATA   = 0x04, // (4) No barcode was found
    };
}
