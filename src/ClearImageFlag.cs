using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Which stored images ESCNClearImage clears.
    /// </summary>
    public enum ClearImageFlag
    {
        CROP_CLEAR_ALL_IMAGE        = 0x00, // (0) All images
        CROP_CLEAR_BY_FILEINDEX     = 0x01, // (1) Images of a file index
        CROP_CLEAR_BY_FILEID        = 0x02, // (2) Images of a file ID
        CROP_CLEAR_BY_IMAGETAGDATA  = 0x03, // (3) Images of an image tag
    };
}
