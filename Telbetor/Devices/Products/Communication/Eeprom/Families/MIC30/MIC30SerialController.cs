/*
 * Exposes the MIC30 device operations on the controller. It sets up the serial port once for the
 * device, then forwards each measurement and switching call to the SerialCommunication object,
 * which builds the frames with the MIC30 frame builder and exchanges them. Out values are set to
 * NaN before each call and are overwritten by the communication layer. The supply-voltage reading
 * comes from an unscaled measurement on a fixed channel.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

/// <summary>
/// The type parameters tie the controller to a MIC30 port-communication class and a MIC30 frame
/// builder, and both must have parameterless constructors.
/// </summary>
public abstract class MIC30SerialController<TSerialPortCommunication, TFrameBuilder> : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
    where TSerialPortCommunication : MIC30SerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : MIC30FrameBuilder, new()
{
    #region IEepromDeviceController implementation

    /// <summary>
    /// Reads the current port properties first and returns false, leaving the port alone, if that
    /// fails. It then sets 9600 baud, 8 data bits, even parity, one stop bit, RTS on, DTR off and
    /// no CTS, DSR or XON/XOFF flow control. Next it writes the control block and timeouts back,
    /// purges the port and applies everything. Only a failure of that last step throws
    /// InvalidPortSettingsException instead of returning false.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        if (!SerialPort.ImportPortProperties()) return false;

        DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
        CommunicationTimeouts communicationTimeouts = SerialPort.Timeouts;
        CommunicationDelays communicationDelays = SerialPort.Delays;

        deviceControlBlock.BaudRate = Baudrate.Bauds9600;
        deviceControlBlock.Parity = Parity.Even;
        deviceControlBlock.StopBits = StopBits.One;
        deviceControlBlock.ByteSize = 8;
        deviceControlBlock.EofCharacter = 200;
        deviceControlBlock.RtsControl = RtsControl.Enable;
        deviceControlBlock.DtrControl = DtrControl.Disable;
        deviceControlBlock.OutXCtsFlow = false;
        deviceControlBlock.OutXDsrFlow = false;
        deviceControlBlock.InX = false;
        deviceControlBlock.OutX = false;

        // These timeouts are written to the port together with its existing delays. The read
        // limits are far longer than the 800 ms that the MIC5010 family uses during EEPROM reads.
        communicationTimeouts.ReadIntervalTimeout = 20;
        communicationTimeouts.ReadTotalTimeoutConstant = 7000;
        communicationTimeouts.ReadTotalTimeoutMultiplier = 50;
        communicationTimeouts.WriteTotalTimeoutConstant = 1000;
        communicationTimeouts.WriteTotalTimeoutMultiplier = 2;

        SerialPort.SetDeviceControlBlock(deviceControlBlock);
        SerialPort.SetTimeouts(communicationTimeouts, communicationDelays);

        SerialPort.Purge(true, true, true, true);
        if (!SerialPort.SetPortProperties()) throw new InvalidPortSettingsException();

        return true;
    }

    #endregion

    #region IMIC30DeviceController

    public void MeasureVerifyCalibration(byte channel, out float measureValueAverage, out float measureValueRMS)
    {
        measureValueAverage = float.NaN;
        measureValueRMS = float.NaN;

        SerialCommunication.MeasureVerifyCalibration(channel, out measureValueAverage, out measureValueRMS);
    }

    public void HVSetVoltageCurrentCalibration(ushort HV_Voltage)
    {
        SerialCommunication.HVSetVoltageCurrentCalibration(HV_Voltage);
    }

    public void SwitchHVOff()
    {
        SerialCommunication.SwitchHVOff();
    }

    public void SwitchCurrentSourceRCONTOff()
    {
        SerialCommunication.SwitchCurrentSourceRCONTOff();
    }

    public void SwitchCurrentSourceRCONT()
    {
        SerialCommunication.SwitchCurrentSourceRCONT();
    }

    // Измерение постоянного напряжения на канале без масштабирования
    public void VoltageNoScaleMeasure(byte channel, out float value)
    {
        value = float.NaN;
        SerialCommunication.VoltageNoScaleMeasure(channel, out value);
    }

    public void CheckMeasure(byte channel, out float value)
    {
        value = float.NaN;
        SerialCommunication.CheckMeasure(channel, out value);
    }

    public void ResetDiagnosticTimers()
    {
        SerialCommunication.ResetDiagnosticTimers();
    }

    /// <summary>
    /// Channel 49 is the one that the frame builder's channel note lists as battery voltage. The
    /// float reading is widened to double.
    /// </summary>
    public override double GetSupplyVoltageBit()
    { VoltageNoScaleMeasure(49, out float value); return value; }

    public override string CoeffABattery => "A_BAT";
    public override string CoeffBBattery => "B_BAT";

    #endregion
}
