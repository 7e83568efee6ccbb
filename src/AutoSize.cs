namespace com.mivolix.bank.driver
{
    /// <summary> Whether automatic cropping function is enabled </summary>
    public enum AutoSize
    {
        /// <summary> Enable automatic cropping </summary>
        CROP_AUTOSIZE_ENABLE    = 0x01, // (1) Enable
        /// <summary> Disable automatic cropping </summary>
        CROP_AUTOSIZE_DISABLE   = 0x00, // (0) Disable
    };
}
