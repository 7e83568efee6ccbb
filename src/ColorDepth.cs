/*
 * Lists scan bit depths; each value equals its bits per pixel.
 */
namespace com.mivolix.bank.driver
{
    public enum ColorDepth
    {
        EPS_BI_SCN_1BIT = 1,                // 1bit
        EPS_BI_SCN_8BIT = 8,                // 8bit
        EPS_BI_SCN_24BIT = 24,              // 24bit
    }
}
