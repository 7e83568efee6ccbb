/*
 * Flags whether detail information is added (1) or not added (0).
 */
namespace com.mivolix.bank.driver
{
    public enum  DetailSelect
    {
        MF_DETAILINFO_NOTADDED = 0,
        MF_DETAILINFO_ADDED = 1,
    };
}
