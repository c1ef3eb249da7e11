using System;
using System.Globalization;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Properties;
using Telbetor.Enums;
using Telbetor.IO;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices;

/// <summary>
/// Base for controllers that reach their device through one serial port; the communication object
/// is created with the controller and owns the port.
/// </summary>
public abstract class SerialPortDeviceControllerBase<TSerialPortCommunication, TControllerSettings> : ParameterizedDeviceController<TControllerSettings>
    where TSerialPortCommunication : SerialPortDeviceCommunicationBase, new()
    where TControllerSettings : SerialPortDeviceControllerSettings, new()
{
    protected SerialPortDeviceControllerBase()
    {
        SerialCommunication = new TSerialPortCommunication();
    }

    public TSerialPortCommunication SerialCommunication { get; set; }

    /// <summary>
    /// The port of the communication object; assigning one lets several controllers share a port.
    /// </summary>
    public SerialPort SerialPort
    {
        get => SerialCommunication.SerialPort;
        set => SerialCommunication.SerialPort = value;
    }

    public IBackgroundProcedureController BackgroundProcedureController { get; set; }

    /// <summary>
    /// The communication object names the same device in the exceptions it raises.
    /// </summary>
    public override ControlledDevice Device
    {
        get => base.Device;
        set
        {
            base.Device = value;
            SerialCommunication.Device = value;
        }
    }

    /// <summary>
    /// Sets baud rate, framing and timeouts of the open port as the device needs them.
    /// </summary>
    public abstract bool ConfigureSerialPortInitialParameters();

    /// <summary>
    /// Opens the port under its current name, unless it is open already, and configures it.
    /// </summary>
    public bool InitializeSerialPort()
    {
        if (!SerialPort.IsOpen && !SerialPort.Open())
        {
            return false;
        }

        return ConfigureSerialPortInitialParameters();
    }

    /// <summary>
    /// Closes an open port before taking the new name, so it takes effect on the next OpenAccess;
    /// if Close fails the old name is kept and false is returned.
    /// </summary>
    public override bool ApplySettings()
    {
        var result = true;

        if (SerialPort.IsOpen)
        {
            result = SerialPort.Close();
        }

        if (result)
        {
            SerialPort.PortName = ControllerSettings.PortName;
        }

        return result;
    }

    public override string ValidateSettings()
    {
        return ControllerSettings.PortName.Length == 0 ? Resources.M_NoSerialPortSelected : string.Empty;
    }

    /// <summary>
    /// The user interface also runs the background work. Port faults are shown to the user with
    /// the device and controller name and turned into false.
    /// </summary>
    public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        UserInterface = userInterface;
        BackgroundProcedureController = userInterface;

        if (SerialPort.IsOpen)
        {
            return true;
        }

        SerialPort.PortName = ControllerSettings.PortName;
        try
        {
            return InitializeSerialPort();
        }
        catch (Exception ex) when (userInterface != null && (ex is CannotOpenSerialPortException || ex is PortAlreadyOpenException
                                       || ex is InvalidPortSettingsException || ex is DeviceDoesNotExistException))
        {
            var diagInfo = Device is null
                ? string.Empty
                : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
            userInterface.ShowInfo(string.Format(CultureInfo.InvariantCulture, "{0} {1}", diagInfo, ex.Message),
                MessageBoxButtonsCross.OK, SystemIconsCross.Error);
            return false;
        }
    }

    public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
    {
        return !SerialPort.IsOpen || SerialPort.Close();
    }
}

/// <summary>
/// Controller of one device over a serial port, talking through TSerialPortCommunication with
/// frames from TFrameBuilder.
/// </summary>
public abstract class SerialPortDeviceController<TSerialPortCommunication, TFrameBuilder, TControllerSettings>
    : SerialPortDeviceControllerBase<TSerialPortCommunication, TControllerSettings>
    where TSerialPortCommunication : SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>, new()
    where TFrameBuilder : DeviceCommunicationFrameBuilder, new()
    where TControllerSettings : SerialPortDeviceControllerSettings, new()
{
}
