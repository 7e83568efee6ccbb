namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Target line number
    /// </summary>
    public enum EndorsementLine
    {
        /// <summary>First line </summary>
        MF_PRINT_LINE_1 = 0,

        /// <summary>Second line </summary>
        MF_PRINT_LINE_2 = 1,

        /// <summary>Third line </summary>
        MF_PRINT_LINE_3 = 2,
    };
}
