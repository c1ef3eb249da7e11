/*
 * Holds the six operating counters and the current source error counter that ReadResetCounters
 * reads back from the meter. Int32.MinValue marks a counter that no reply has filled.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container
{
    public class DeviceCounters
    {
        internal DeviceCounters()
        {
            PowerUpCounter = Int32.MinValue;
            MainLoopCounter = Int32.MinValue;
            RcdLoopCounter = Int32.MinValue;
            RcdCounter = Int32.MinValue;
            RContCounter = Int32.MinValue;
            MaximumStackCounter = Int32.MinValue;
        }

        public Int32 PowerUpCounter { get; set; }
        public Int32 MainLoopCounter { get; set; }
        public Int32 RcdLoopCounter { get; set; }
        public Int32 RContCounter { get; set; }
        public Int32 RcdCounter { get; set; }
        public Int32 MaximumStackCounter { get; set; }
        /// <summary>
        /// The constructor does not set this one, so it starts at 0, the same value a 14-byte reply
        /// stores.
        /// </summary>
        public Int32 CurrSrcErr { get; set; }
    }
}
