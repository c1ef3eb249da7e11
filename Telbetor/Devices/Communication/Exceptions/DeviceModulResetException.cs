/*
 * Serializable device exception whose only constructor takes the Device and uses the
 * E_DeviceModulReset resource message.
 */
using Telbetor.Devices.Properties;
using System;

namespace Telbetor.Devices.Communication.Exceptions;

[Serializable]
public class DeviceModulResetException : DeviceBaseException
{
    public DeviceModulResetException(Device device)
        : base(device, Resources.E_DeviceModulReset)
    {
    }
}
