/*
 * Chooses whether a print area is selected by its name or directly.
 */
namespace com.mivolix.bank.driver
{
    public enum AreaSelectMode
    {
        SELECTPRINTAREA_AREANAME    = 0,
        SELECTPRINTAREA_DIRECT      = 1,
    };
}
