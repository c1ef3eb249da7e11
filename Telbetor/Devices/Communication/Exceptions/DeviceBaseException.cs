/*
 * Abstract base for the device exceptions. Every constructor stores the Device the error concerns,
 * and that reference cannot change afterwards because its setter is private. A catch handler can
 * read it to tell which device failed.
 */
using System;
using System.Runtime.Serialization;

namespace Telbetor.Devices.Communication.Exceptions;

public abstract class DeviceBaseException : Exception
{
    public DeviceBaseException(Device device, string message)
        : base(message)
    {
        Device = device;
    }

    public DeviceBaseException(Device device, string message, Exception innerException)
        : base(message, innerException)
    {
        Device = device;
    }

    protected DeviceBaseException(Device device, SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Device = device;
    }

    public Device Device { get; private set; }
}
