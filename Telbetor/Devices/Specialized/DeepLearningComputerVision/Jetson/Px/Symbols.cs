/*
 * A flags enum of display symbols in which each member has its own bit. The symbols of one reading
 * combine with bitwise OR and are tested with a mask or HasFlag.
 */
using System;

namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson.Px
{
    [Flags]
    public enum Symbols
    {
        None = 0,
        bat = 0x1,
        hold = 0x2,
        cw = 0x4,
        ccw = 0x8,
        radio = 0x10,
        ac = 0x20,
        minus = 0x40,
        k = 0x80,
        volt = 0x100,
        ohm = 0x200,
        lwarn = 0x400,
        lrcd = 0x800,
        ldiode = 0x1000,
        lcw = 0x2000,
        lccw = 0x4000,
        lrx = 0x8000,
        lminus = 0x10000,
        lplus = 0x20000,
        lac = 0x40000,
        l12 = 0x80000,
        l24 = 0x100000,
        l50 = 0x200000,
        l120 = 0x400000,
        l230 = 0x800000,
        l400 = 0x1000000,
        l690 = 0x2000000,
        buzzer = 0x4000000,
        /// <summary>
        /// vibration is bit 27, so the members span bits 0 to 27 and all of them fit in the default
        /// int.
        /// </summary>
        vibration = 0x8000000,
    }
}
