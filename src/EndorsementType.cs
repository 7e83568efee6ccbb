namespace com.mivolix.bank.driver
{
    /// <summary> Types of Print </summary>
    public enum EndorsementType
    {
        /// <summary> Endorsement(Print) only </summary>
        MF_PRINT_TYPE_ENDORSE_ONLY              =  0,
        /// <summary> Endorsement (Print) and CAR/LAR </summary>
        MF_PRINT_TYPE_ENDORSE_NORMAL            =  1,
        /// <summary> Magnetic reversal printing only </summary>
        MF_PRINT_TYPE_ELECTRIC_ENDORSE_ONLY     =  2,
        /// <summary> Endorsement (Print) and OCR font character string endorsement </summary>
        MF_PRINT_TYPE_ENDORSE_EXTEND            =  3,
        /// <summary> Magnetic reversal printing and OCR font character string endorsement </summary>
        MF_PRINT_TYPE_ELECTRIC_ENDORSE_EXTEND   =  4,
    };
}
