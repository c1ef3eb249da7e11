/*
 * Serializable device exception for a refused command. The device-only constructor uses the
 * E_CommandRefused resource text. The rest forward a caller message, an inner exception or
 * serialization data to DeviceBaseException, always together with the Device.
 */
using Telbetor.Devices.Properties;
using System;
using System.Runtime.Serialization;

namespace Telbetor.Devices.Communication.Exceptions;

[Serializable]
public class CommandRefusedException : DeviceBaseException
{
    public CommandRefusedException(Device device)
        : base(device, Resources.E_CommandRefused)
    {
    }

    public CommandRefusedException(Device device, string message)
        : base(device, message)
    {
    }

    public CommandRefusedException(Device device, string message, Exception innerException)
        : base(device, message, innerException)
    {
    }

    protected CommandRefusedException(Device device, SerializationInfo info, StreamingContext context)
        : base(device, info, context)
    {
    }
}
