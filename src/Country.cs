namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Unknown is 99, not 4; known countries run from 1 to 3.
    /// </summary>
    public enum Country
    {
        /// <summary> U.S.A. </summary>
        COUNTRY_USA     = 1,
        /// <summary> Canada </summary>
        COUNTRY_CANADA  = 2,
        /// <summary> Mexico </summary>
        COUNTRY_MEXICO  = 3,
        /// <summary> Unknown </summary>
        COUNTRY_UNKNOWN = 99,
    };
}
