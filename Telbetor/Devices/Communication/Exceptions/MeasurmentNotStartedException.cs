/*
 * Plain Exception subclass, not a DeviceBaseException, so it carries no Device and uses the
 * default message.
 */
using System;

namespace Telbetor.Devices.Communication.Exceptions;

public class MeasurmentNotStartedException : Exception
{
    public MeasurmentNotStartedException()
    {
    }
}
