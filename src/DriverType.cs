namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Show a driver type.
    /// </summary>
    public enum DriverType
    {
        DRIVER_TYPE_J9000 = 1,  // Endorsement printer driver
        DRIVER_TYPE_S1000 = 2,  // Check scanner driver for check processing systems
        DRIVER_TYPE_S9000 = 4,  // Check scanner driver for tellers' systems
        /// <summary>
        /// No member has value 3; S2000 is 5, after S9000 at 4.
        /// </summary>
        DRIVER_TYPE_S2000 = 5,  // Check scanner driver for check processing systems - compact
    }
}
