namespace com.mivolix.bank.driver
{
    /// <summary> Image feed direction of the Electric endorse </summary>
    public enum ElectricEndorseDirection
    {
        /// <summary> Left to right </summary>
        EENDORSE_DIRECTION_LEFTRIGHT    = 0x01, // (1) Left to right
        /// <summary> Top to bottom </summary>
        EENDORSE_DIRECTION_TOPBOTTOM    = 0x02, // (2) Top to bottom
        /// <summary> Right to left </summary>
        EENDORSE_DIRECTION_RIGHTLEFT    = 0x03, // (3) Right to left
        /// <summary> Bottom to top </summary>
        EENDORSE_DIRECTION_BOTTOMTOP    = 0x04, // (4) Bottom to top
    }
}
