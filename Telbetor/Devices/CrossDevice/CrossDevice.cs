using System;
using Telbetor.Devices.CrossDevice.Containers;

namespace Telbetor.Devices.CrossDevice;

/// <summary>
/// A device built on a cross board: a set of ports (relays) switched through its controller.
/// </summary>
public abstract class CrossDevice : ParameterizedControlledDevice<ControlledDeviceSettings>
{
    /// <summary>
    /// The values of the device's port enumeration.
    /// </summary>
    public abstract Array PortValuesArray { get; }

    /// <summary>
    /// The parameters of the port behind a relay number.
    /// </summary>
    public abstract ResultParametersPort ResultPortConverter(int relayNumber);
}
