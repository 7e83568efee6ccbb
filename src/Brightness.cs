namespace com.mivolix.bank.driver
{
    /// <summary> Brightness </summary>
    public enum Brightness
    {
        /// <summary> Do not set </summary>
        EPS_BI_SCN_BRIGHTNESS_NONE      = 0,
        /// <summary> Brightness: default </summary>
        EPS_BI_SCN_BRIGHTNESS_DEFAULT   = 0,
    }
}
