using System;
using System.Diagnostics;

namespace com.mivolix.bank.driver
{
    /// <summary>
    /// Index.(IDs of the operating count for maintenance)
    /// </summary>
    public enum CounterIndex
    {
        /// <summary>[Printer] Roll-paper feeding amount</summary>       
        ROLL_FEED_LINES      = 0x1E,//30,
        /// <summary>[Printer] Head energizing amount 1</summary>
        ROLL_HEAD_CHARGE1    = 0x1F,//31,
        /// <summary>[Printer] Head energizing amount 2</summary>
        ROLL_HEAD_CHARGE2    = 0x20,//32,
        /// <summary>[Printer] Carriage operation count</summary>
        CARRIAGE_OPERATIONS  = 0x21,//33,
        /// <summary>[Printer] Pump operation count</summary>
        PUMP_MOTOR_OPERATIONS= 0x22,//34,

        /// <summary>[Printer] Slip printing line feed quantity</summary>
        SLIP_FEED_LINES      = 0x23,//35,

        /// <summary>[Scanner] Check scanning count</summary>
        CHECK_READ           = 0x3C,//60,
        /// <summary>[Scanner] Check scanning count</summary>
        CHECK_SCAN           = 0x3D,//61,
        /// <summary>[Scanner] Card scanning count</summary>
        CARD_SCAN            = 0x3E,//62,

        /// <summary>[Utility] Operation time</summary>
        OPERATION_TIME       = 0x46,//70,
        
        /// <summary>[Coin Acceptor] Hopper Switch</summary>
        HOPPER_SWITCH        = 0x50,//80,
        /// <summary>[Coin Acceptor] Franking (base time unit = 0.1 seconds)</summary>
        FRANKING             = 0x51,//81,
        /// <summary>[Coin Acceptor] Pocket Change</summary>
        POCKET_CHANGE        = 0x52,//82,
    };
}
