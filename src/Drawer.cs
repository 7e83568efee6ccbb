/*
 * Identifies a cash drawer; only drawer number 1 is defined here.
 */
namespace com.mivolix.bank.driver
{
    public enum Drawer
    {
        EPS_BI_DRAWER_1 = 1,                // Cash drawer
    }
}
