/*
 * Selects monochrome or color scanning through two enumerated scanner settings.
 */
namespace com.mivolix.bank.driver
{
    public enum Color
    {
        EPS_BI_SCN_MONOCHROME = 48,         // Monochrome
        EPS_BI_SCN_COLOR = 49,              // Color
    }
}
