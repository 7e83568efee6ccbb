using System;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Types of setting items
    /// </summary>
    public enum ConfigID
    {
        /// <summary>Double receipt setting: enable or not</summary>
        MF_CONFIG_ID_2ND_RECEIPT                        = 0,
        /// <summary>Scannable range setting: normal range or wider range</summary>
        MF_CONFIG_ID_SCAN_LENGTH                        = 1,
        /// <summary>MICR recognition setting: ANSI standard or CCCC</summary>
        MF_CONFIG_ID_MICR_RECOG                         = 2,
        /// <summary>Endorsement position setting: normal position or closer to the post</summary>
        MF_CONFIG_ID_ENDORSE_PRINT_POSITION             = 3,
        // experimental
        MF_CONFIG_ID_UV_ADJUSTMENT                      = 5,

        /// <summary>Character replacement setting: only substituted by the special numerical value type character or
        /// not only substituted by the special numerical value type character</summary>
        MF_CONFIG_ID_MICR_SYMBOL_SUBSTITUTION           = 6,
    }
}
