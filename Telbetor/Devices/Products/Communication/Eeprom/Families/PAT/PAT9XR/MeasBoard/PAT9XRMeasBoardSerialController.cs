/*
 * Configures the PAT9XR measurement board serial port and selects its default protocol.
 * ConfigureSerialPortInitialParameters loads the current port properties and sets 115200 baud, 8
 * data bits, no parity, one stop bit, DTR on, and RTS and software and hardware handshaking off.
 * It also sets the read and write timeouts, writes everything back, purges the port and commits.
 * SetDefaultProtocol switches the communication layer to the legacy protocol.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;

public class PAT9XRMeasBoardSerialController<TSerialPortCommunication, TFrameBuilder>
    : PAT86SerialController<TSerialPortCommunication, TFrameBuilder>, IPatMeasurmentResult
    where TSerialPortCommunication : PAT9XRMeasBoardSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : PAT9XRMeasBoardFrameBuilder, new()
{
    #region Communication parameters

    /// <summary> Configures serial port initial parameters. </summary>
    /// <returns> True if operation succeeded. </returns>
    /// <exception cref="InvalidPortSettingsException"></exception>
    public override bool ConfigureSerialPortInitialParameters()
    {
        // If the current settings cannot be loaded, the method returns false and changes nothing
        // on the port.
        if (!SerialPort.ImportPortProperties())
        {
            return false;
        }

        var dcb = SerialPort.DeviceControlBlock;
        var timeouts = SerialPort.Timeouts;
        var delays = SerialPort.Delays;

        dcb.BaudRate = Baudrate.Bauds115200;
        dcb.Parity = Parity.NoParity;
        dcb.StopBits = StopBits.One;
        dcb.ByteSize = 8;
        dcb.EofCharacter = 0xC8;
        dcb.RtsControl = RtsControl.Disabled;
        dcb.DtrControl = DtrControl.Enabled;
        dcb.OutXCtsFlow = false;
        dcb.OutXDsrFlow = false;
        dcb.InX = false;
        dcb.OutX = false;

        timeouts.ReadIntervalTimeout = 0;
        // This matches the ReadTotalTimeoutConstant the board's communication class uses when it
        // sets per-call timeouts, so both paths start from the same 1000 ms value.
        timeouts.ReadTotalTimeoutConstant = PAT9XRCommunicationTimeouts.PAT9XRMBCommunicationTimeout;
        timeouts.ReadTotalTimeoutMultiplier = 1;
        timeouts.WriteTotalTimeoutConstant = 500;
        timeouts.WriteTotalTimeoutMultiplier = 2;

        SerialPort.SetDeviceControlBlock(dcb);
        SerialPort.SetTimeouts(timeouts, delays);
        // Purge runs with all four options enabled after the new block and timeouts are handed
        // over, but before SetPortProperties commits them.
        SerialPort.Purge(true, true, true, true);

        // A failure to apply the settings throws InvalidPortSettingsException, unlike a failure to
        // load them, which only returns false.
        if (!SerialPort.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }

        return true;
    }

    #endregion

    /// <summary>
    /// Sets the communication protocol to the default one.
    /// </summary>
    public override void SetDefaultProtocol()
    {
        // This sends the legacy fake measurement write frame through the communication layer; an
        // IbProtocol setting sends nothing.
        SerialCommunication.SetProtocol(Devices.ElvaLix.Enum.Protocol.Legacy);
    }
}
