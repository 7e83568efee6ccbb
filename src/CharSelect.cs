namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Character Selection
    /// </summary>
    public enum  CharSelect
    {
        /// <summary>Stop interpreting when a character that cannot be interpreted is encountered</summary>
        MF_INTERRUPT_ANALYSIS = 0,
        /// <summary>Continue interpreting when a character that cannot be interpreted is encountered</summary>
        MF_CONTINUE_ANALYSIS = 1,
    };
}
