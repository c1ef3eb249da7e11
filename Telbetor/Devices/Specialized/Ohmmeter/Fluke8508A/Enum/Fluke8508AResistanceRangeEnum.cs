/*
 * Ranges are numbered 0 to 9 in name order, from range2Ohms to range2GOhms; OutOfRange uses 255,
 * the largest byte value, apart from that run.
 */
using System;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum
{
    public enum Fluke8508AResistanceRangeEnum : byte
    {
        range2Ohms = 0,
        range20Ohms = 1,
        range200Ohms = 2,
        range2kOhms = 3,
        range20kOhms = 4,
        range200kOhms = 5,
        range2MOhms = 6,
        range20MOhms = 7,
        range200MOhms = 8,
        range2GOhms = 9,
        OutOfRange = 255,
    }
}
