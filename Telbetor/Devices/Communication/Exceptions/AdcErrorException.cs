/*
 * Serializable device exception for an ADC error. The device-only constructor takes its message
 * from the E_AdcErrorException resource. The other constructors pass a message, an inner exception
 * or serialization data, together with the Device, to DeviceBaseException.
 */
using Telbetor.Devices.Properties;
using System;
using System.Runtime.Serialization;

namespace Telbetor.Devices.Communication.Exceptions;

[Serializable]
public class AdcErrorException : DeviceBaseException
{
    public AdcErrorException(Device device)
        : base(device, Resources.E_AdcErrorException)
    {
    }

    public AdcErrorException(Device device, string message)
        : base(device, message)
    {
    }

    public AdcErrorException(Device device, string message, Exception innerException)
        : base(device, message, innerException)
    {
    }

    protected AdcErrorException(Device device, SerializationInfo info, StreamingContext context)
        : base(device, info, context)
    {
    }
}
