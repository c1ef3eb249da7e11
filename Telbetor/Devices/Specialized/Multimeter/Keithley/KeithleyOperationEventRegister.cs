/*
 * Operation event bits 16, 32 and 1024, combinable with bitwise OR.
 */
using System;

namespace Telbetor.Devices.Specialized.Multimeter.Keithley
{
    [Flags]
    internal enum KeithleyOperationEventRegister
    {
        Measuring = 16, Triggering = 32, Idle = 1024
    }
}
