using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;

/// <summary> PAT9XR charger usb board serial port class. </summary>
public class PAT9XRChargerUsbBoardSerialPortCommunication<TFrameBuilder>
    : MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder, new()
{
    /// <inheritdoc />
    protected override int DelayMsBeforeSerialPortWrite =>
        PAT9XRCommunicationTimeouts.PAT9XRCUInterFrameSeparation;

    /// <summary>
    /// Gets the total timeout constant in milliseconds for the PAT9XR charger usb board serial port communication
    /// </summary>
    protected override uint ReadTotalTimeoutConstant =>
        PAT9XRCommunicationTimeouts.PAT9XRCUICommunicationTimeout;
}
