/*
 * Measurement event bits are powers of two, so they combine with OR, e.g. ReadingAvalible |
 * BufferFull = 32 | 512 = 544.
 */
using System;

namespace Telbetor.Devices.Specialized.Multimeter.Keithley
{
    [Flags]
    internal enum KeithleyMeasurementEventRegister
    {
        ReadingOverflow = 1, LowLimit = 2, HighLimit = 4, ReadingAvalible = 32,
        BufferAvalible = 128, BufferHalfFull = 256, BufferFull = 512
    }
}
