/*
 * Questionable event bits 16, 256 and 16384, each a single power of two.
 */
using System;

namespace Telbetor.Devices.Specialized.Multimeter.Keithley
{
    [Flags]
    internal enum KeithleyQuestionableEventRegister
    {

        TemperatureSummary = 16, CalibrationSummary = 256, CommandWarning = 16384
    }
}
