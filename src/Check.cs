namespace com.mivolix.bank.driver
{
    /// <summary> Check type </summary>
    public enum Check
    {
        /// <summary> Personal </summary>
        CHECK_PERSONAL = 1,
        /// <summary> Business </summary>
        CHECK_BUSINESS = 2,
        /// <summary> Unknown (Other than above)  </summary>
        CHECK_UNKNOWN = 99,
    };
}
