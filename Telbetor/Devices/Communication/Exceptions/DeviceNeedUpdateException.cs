/*
 * Serializable device exception meaning the device needs an update.
 * CrossSerialController.TestOpenedController throws it when the reported name's last three
 * characters are "Btl". The device-only constructor uses E_DeviceNeedUpdate; the others forward a
 * message, an inner exception or serialization data.
 */
using Telbetor.Devices.Properties;
using System;
using System.Runtime.Serialization;

namespace Telbetor.Devices.Communication.Exceptions;

[Serializable]
public class DeviceNeedUpdateException : DeviceBaseException
{
    public DeviceNeedUpdateException(Device device)
        : base(device, Resources.E_DeviceNeedUpdate)
    {
    }

    public DeviceNeedUpdateException(Device device, string message)
        : base(device, message)
    {
    }

    public DeviceNeedUpdateException(Device device, string message, Exception innerException)
        : base(device, message, innerException)
    {
    }

    protected DeviceNeedUpdateException(Device device, SerializationInfo info, StreamingContext context)
        : base(device, info, context)
    {
    }
}
