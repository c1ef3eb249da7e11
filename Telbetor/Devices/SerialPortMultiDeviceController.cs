using System;
using System.Collections.Generic;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Properties;

namespace Telbetor.Devices;

/// <summary>
/// Controller of a device built of several boards (each a ControlledDevice with its own controller)
/// that share one serial port.
/// </summary>
public abstract class SerialPortMultiDeviceController<TSerialPortCommunication, TControllerSettings>
    : SerialPortDeviceControllerBase<TSerialPortCommunication, TControllerSettings>
    where TSerialPortCommunication : SerialPortDeviceCommunicationBase, new()
    where TControllerSettings : SerialPortDeviceControllerSettings, new()
{
    /// <summary>
    /// The boards of the device.
    /// </summary>
    public abstract List<ControlledDevice> Devices { get; }

    public abstract ControllerTestResult TestOpenedController();

    public abstract DeviceDiscoveryResult ObtainDeviceDiscoveryParameters();

    /// <summary>
    /// Opens the port named in the settings and tests the device only if that succeeded. The port
    /// is closed afterwards whatever the outcome, and failures come back in the result.
    /// </summary>
    public virtual ControllerTestResult TestClosedController() => TestClosedPort(TestOpenedController);

    public ControllerTestResult TestClosedControllerInBackground() =>
        RunInBackground(TestClosedController, Resources.M_TestingDeviceControllerSettings);

    public ControllerTestResult TestOpenedControllerInBackground() =>
        RunInBackground(TestOpenedController, Resources.M_TestingDeviceControllerSettings);

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() =>
        RunInBackground(ObtainDeviceDiscoveryParameters, Resources.M_GettingDeviceAdditionalInformations);

    /// <summary>
    /// Without a background procedure controller (access not opened through a user interface) the
    /// work runs at once on the calling thread.
    /// </summary>
    protected override TResult RunInBackground<TResult>(Func<TResult> work, string message) =>
        BackgroundProcedureController is null ? work() : base.RunInBackground(work, message);
}
