/*
 * Serializable device exception for an I2C error. The device-only constructor uses the
 * E_I2CErrorException resource. The other constructors hand a message, an inner exception or
 * serialization data, together with the Device, to DeviceBaseException.
 */
using Telbetor.Devices.Properties;
using System;
using System.Runtime.Serialization;

namespace Telbetor.Devices.Communication.Exceptions;

[Serializable]
public class I2CErrorException : DeviceBaseException
{
    public I2CErrorException(Device device)
        : base(device, Resources.E_I2CErrorException)
    {
    }

    public I2CErrorException(Device device, string message)
        : base(device, message)
    {
    }

    public I2CErrorException(Device device, string message, Exception innerException)
        : base(device, message, innerException)
    {
    }

    protected I2CErrorException(Device device, SerializationInfo info, StreamingContext context)
        : base(device, info, context)
    {
    }
}
