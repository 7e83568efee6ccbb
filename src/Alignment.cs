namespace com.mivolix.bank.driver
{
    /// <summary>
    /// All members are zero or negative, so NONE and LEFT are distinct values.
    /// </summary>
    public enum Alignment
    {
        /// <summary>
        /// Left alignment
        /// </summary>
        MF_PRINT_ALIGNMENT_NONE = 0,
        MF_PRINT_ALIGNMENT_LEFT = -1,
        /// <summary>
        /// Center alignment
        /// </summary>
        MF_PRINT_ALIGNMENT_CENTER = -2,
        /// <summary>
        /// Right alignment
        /// </summary>
        MF_PRINT_ALIGNMENT_RIGHT = -3,
    };
}
