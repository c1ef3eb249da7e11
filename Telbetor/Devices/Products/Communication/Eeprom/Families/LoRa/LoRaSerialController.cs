using System.Linq;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

/// <summary>
/// Controller of a LoRa radio module driven by AT commands over a serial port (115200 baud, 8N1).
/// The module answers a query with a "AT+NAME=value" line followed by "OK".
/// </summary>
public abstract class LoRaSerialController<TSerialPortCommunication, TFrameBuilder>
    : SerialPortDeviceController<TSerialPortCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>,
        IDiscoverableDeviceController, IControllerTestability
    where TSerialPortCommunication : LoRaSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : LoRaFrameBuilder, new()
{
    public override bool ConfigureSerialPortInitialParameters()
    {
        if (!SerialPort.ImportPortProperties())
        {
            return false;
        }

        var deviceBlock = SerialPort.DeviceControlBlock;
        var timeouts = SerialPort.Timeouts;

        deviceBlock.BaudRate = Baudrate.Bauds115200;
        deviceBlock.Parity = Parity.NoParity;
        deviceBlock.StopBits = StopBits.OneStopBit;
        deviceBlock.ByteSize = 8;
        deviceBlock.OutXCtsFlow = false;
        deviceBlock.OutXDsrFlow = false;
        deviceBlock.InX = false;
        deviceBlock.OutX = false;

        // A reply is read until its lines are complete or 300 ms pass without them.
        timeouts.ReadIntervalTimeout = 0;
        timeouts.ReadTotalTimeoutConstant = 300;
        timeouts.ReadTotalTimeoutMultiplier = 0;
        timeouts.WriteTotalTimeoutConstant = 500;
        timeouts.WriteTotalTimeoutMultiplier = 2;

        SerialPort.SetDeviceControlBlock(deviceBlock);
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        SerialPort.Purge(true, true, true, true);

        if (!SerialPort.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }

        return true;
    }

    /// <summary>
    /// The module reports no name of its own; it is named by its firmware version.
    /// </summary>
    public virtual string ObtainDeviceName() => GetFirmwareVersion();

    public virtual string GetSerialNumber() => QueryValue(SerialCommunication.GetSerialNumber());

    public virtual string GetFirmwareVersion() => QueryValue(SerialCommunication.GetFirmwareVersion());

    /// <summary>
    /// The firmware version text ends with the module model after its last '_', for example
    /// "RUI_4.0.5_RAK3172-E" gives "RAK3172-E".
    /// </summary>
    public virtual string GetHardwareVersion()
    {
        var version = QueryValue(SerialCommunication.GetFirmwareVersion());
        return version.Substring(version.LastIndexOf('_') + 1);
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var result = new DeviceDiscoveryResult();
        try
        {
            result.DeviceName = ObtainDeviceName();
            result.SerialNumber = GetSerialNumber();
            result.SoftwareVersion = GetFirmwareVersion();
            result.HardwareVersion = GetHardwareVersion();
            result.OperationResult = true;
        }
        catch (Exception ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }

        return result;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() =>
        RunInBackground(ObtainDeviceDiscoveryParameters, Resources.M_GettingDeviceAdditionalInformations);

    /// <summary>
    /// Opens the port by the controller settings, tests the link and closes the port again.
    /// </summary>
    public ControllerTestResult TestClosedController() => TestClosedPort(TestOpenedController);

    /// <summary>
    /// The link works when the module answers the version query with a value.
    /// </summary>
    public ControllerTestResult TestOpenedController() => TestReportedName(ObtainDeviceName, deviceName => true);

    public ControllerTestResult TestClosedControllerInBackground() =>
        RunInBackground(TestClosedController, Resources.M_TestingDeviceControllerSettings);

    public ControllerTestResult TestOpenedControllerInBackground() =>
        RunInBackground(TestOpenedController, Resources.M_TestingDeviceControllerSettings);

    /// <summary>
    /// The value of a query answer: the text after '=' of its first line other than "OK". An
    /// answer without "OK" throws AnswerIncorrectException.
    /// </summary>
    private string QueryValue(LoRaAnswerContainer answer)
    {
        var line = answer.Result ? answer.Answer.FirstOrDefault(x => x.Length > 0 && x != "OK") : null;
        if (line == null)
        {
            throw new AnswerIncorrectException(Device);
        }

        return line.Substring(line.IndexOf('=') + 1);
    }
}
