/*
 * Lists the byte codes that Keithley6485SerialCommunication switches on for display digits, median
 * rank, digital-filter control and current range.
 */
using System;

namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485.Enum
{
    /// <summary>
    /// Each value is the number that SetDisplayResolution sends with DISP:DIG, so Digits3 sends 4.
    /// </summary>
    public enum Keithley6485DisplayResolutionEnum : byte
    {
        Digits3 = 4,
        Digits4 = 5,
        Digits5 = 6,
        Digits6 = 7
    }

    public enum Keithley6485MedianFilterEnum : byte
    {
        Rank1 = 1,
        Rank2 = 2,
        Rank3 = 3,
        Rank4 = 4,
        Rank5 = 5
    }

    public enum Keithley6485ControlDigitalFilterEnum : byte
    {
        Moving = 1,
        Repeater = 2
    }

    public enum Keithley6485CurrentRangeEnum : byte
    {
        range2nA = 0,
        range20nA = 1,
        range200nA = 2,
        range2uA = 3,
        range20uA = 4,
        range200uA = 5,
        range2mA = 6,
        range20mA = 7,
        OutOfRange = 255
    }
}
