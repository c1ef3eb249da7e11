using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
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

    /// <summary>
    /// TestClosedController of a controller: opens the port named in the settings, runs
    /// testOpenedController only if that succeeded and closes the port afterwards whatever the
    /// outcome; failures come back in the result.
    /// </summary>
    protected ControllerTestResult TestClosedPort(Func<ControllerTestResult> testOpenedController)
    {
        var testResult = new ControllerTestResult();
        try
        {
            SerialPort.PortName = ControllerSettings.PortName;
            testResult.TestResult = InitializeSerialPort();
            if (testResult.TestResult)
            {
                testResult = testOpenedController();
            }
        }
        catch (Exception exception)
        {
            testResult.TestMessage = exception.Message;
            testResult.TestResult = false;
        }

        if (SerialPort.IsOpen)
        {
            SerialPort.Close();
        }

        return testResult;
    }

    /// <summary>
    /// TestOpenedController of a controller: passes when the device reports a name and
    /// isThisDevice accepts it; a failure to ask comes back in the result.
    /// </summary>
    protected ControllerTestResult TestReportedName(Func<string> obtainDeviceName, Func<string, bool> isThisDevice)
    {
        var testResult = new ControllerTestResult();
        try
        {
            string deviceName = obtainDeviceName();
            if (deviceName.Length > 0 && isThisDevice(deviceName))
            {
                testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, deviceName);
                testResult.TestResult = true;
            }
        }
        catch (Exception exception)
        {
            testResult.TestMessage = exception.Message;
            testResult.TestResult = false;
        }

        return testResult;
    }

    /// <summary>
    /// Discovery parameters of a device whose reported name carries the software version after its
    /// first space; the serial number is asked for after the name. Failures come back in the result.
    /// </summary>
    protected DeviceDiscoveryResult DiscoverByName(Func<string> obtainDeviceName, Func<string> obtainSerialNumber)
    {
        var result = new DeviceDiscoveryResult();
        try
        {
            string name = obtainDeviceName();
            int space = name.IndexOf(' ');
            if (space > 0)
            {
                result.SoftwareVersion = name.Substring(space + 1);
                name = name.Substring(0, space);
            }

            result.DeviceName = name;
            result.SerialNumber = obtainSerialNumber();
            result.OperationResult = true;
        }
        catch (Exception exception)
        {
            result.OperationResult = false;
            result.ErrorMessage = exception.Message;
        }

        return result;
    }

    /// <summary>
    /// AutoDetectSettings of a controller: tries the ports one by one, the current one first, until
    /// testClosedController passes; otherwise the port name in the settings is put back.
    /// </summary>
    protected bool DetectPort(BackgroundWorker worker, Func<ControllerTestResult> testClosedController)
    {
        if (SerialPort.IsOpen && !SerialPort.Close())
        {
            return false;
        }

        string currentPortName = ControllerSettings.PortName;
        var portNames = SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : 1).ToList();
        for (int i = 0; i < portNames.Count && !worker.CancellationPending; i++)
        {
            worker.ReportProgress((i + 1) * 100 / portNames.Count, string.Format(CultureInfo.InvariantCulture, "{0}, [{1}/{2}]", portNames[i], i + 1, portNames.Count));
            ControllerSettings.PortName = portNames[i];
            if (testClosedController().TestResult)
            {
                return true;
            }
        }

        ControllerSettings.PortName = currentPortName;
        return false;
    }

    /// <summary>
    /// Runs work through the background procedure controller, showing message, and returns its
    /// result.
    /// </summary>
    protected virtual TResult RunInBackground<TResult>(Func<TResult> work, string message)
    {
        var result = default(TResult);
        BackgroundProcedureController.Run(() =>
        {
            result = work();
            return null;
        }, message);
        return result;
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
