/*
 * Serializable device exception for a memory CRC error. The device-only constructor uses the
 * E_MemoryCrcErrorException resource. The other constructors pass a caller message, an inner
 * exception or serialization data with the Device to DeviceBaseException.
 */
using Telbetor.Devices.Properties;
using System;
using System.Runtime.Serialization;

namespace Telbetor.Devices.Communication.Exceptions;

[Serializable]
public class MemoryCrcErrorException : DeviceBaseException
{
    public MemoryCrcErrorException(Device device)
        : base(device, Resources.E_MemoryCrcErrorException)
    {
    }

    public MemoryCrcErrorException(Device device, string message)
        : base(device, message)
    {
    }

    public MemoryCrcErrorException(Device device, string message, Exception innerException)
        : base(device, message, innerException)
    {
    }

    protected MemoryCrcErrorException(Device device, SerializationInfo info, StreamingContext context)
        : base(device, info, context)
    {
    }
}
