namespace com.mivolix.bank.driver
{
    /// <summary> It expresses the setting item types. </summary>
    public enum ConfigType     // for "MF_P_Config" API
    {
        /// <summary> When setting configuration item, specify this value. </summary>
        MF_CONFIG_TYPE_2ND_RECEIPT_DISABLE              = 0x00,
        /// <summary> When setting configuration item, specify this value. </summary>
        MF_CONFIG_TYPE_2ND_RECEIPT_ENABLE               = 0x01,
        /// <summary> When setting configuration item, specify this value. </summary>
        MF_CONFIG_TYPE_SCAN_LENGTH_NORMAL               = 0x00,
        /// <summary> When setting configuration item, specify this value. </summary>
        MF_CONFIG_TYPE_SCAN_LENGTH_EXPAND               = 0x01,
        /// <summary>
        /// Values repeat across items, so a value has meaning only beside its ConfigID, and
        /// ToString may return another member's name.
        /// </summary>
        MF_CONFIG_TYPE_MICR_RECOG_ANSI                  = 0x00,
        MF_CONFIG_TYPE_MICR_RECOG_CCCC                  = 0x01,
        /// <summary>
        /// Used with MF_CONFIG_ID_ENDORSE_PRINT_POSITION; 0x01 moves printing closer to the post.
        /// </summary>
        MF_CONFIG_TYPE_ENDORSE_PRINT_POSITION_NORMAL    = 0x00,
        MF_CONFIG_TYPE_ENDORSE_PRINT_POSITION_PAYEE_ENDORSE = 0x01,
        
        // experimental
        MF_CONFIG_TYPE_UV_ADJUSTMENT_STANDARD = 0x00,  // 標準強さ
        /// <summary>
        /// Used with MF_CONFIG_ID_UV_ADJUSTMENT, which is also marked experimental.
        /// </summary>
        MF_CONFIG_TYPE_UV_ADJUSTMENT_STRONGER = 0x01,  // 標準より強い

        /// <summary> When setting configuration item, specify this value. </summary>
        MF_CONFIG_TYPE_MICR_SYMBOL_SUBSTITUTION_DEFAULT = 0x00,
        /// <summary> When setting configuration item, specify this value. </summary>
        MF_CONFIG_TYPE_MICR_SYMBOL_SUBSTITUTION_A       = 0x01,
    };
}
