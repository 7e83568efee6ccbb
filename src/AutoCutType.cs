namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Cut mode: 0 cuts at once, 1 feeds a fixed amount too.
    /// </summary>
    public enum AutoCutType
    {
        /// <summary> Immediate cutting process </summary>
        AUTOCUT_CUT             = 0x00, // (0) Cutting
        /// <summary> When cutting, paper is fed after the fixed amount of paper is cut off. </summary>
        AUTOCUT_FEEDANDCUT      = 0x01, // (1) Feed and Cutting
    };
}
