namespace com.mivolix.bank.driver
{
    /// <summary>
    /// NONE and DEFAULT both equal 0, so they cannot be told apart.
    /// </summary>
    public enum Contrast
    {
        EPS_BI_SCN_CONTRAST_NONE = 0,              // Do not set
        EPS_BI_SCN_CONTRAST_DEFAULT = 0,           // Contrast: default
    }
}
