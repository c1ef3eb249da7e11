/*
 * Wraps an MZC310S serial-port communication object: it forwards measurement, calibration and
 * coefficient requests to that object and adds port setup and discovery post-processing.
 * ConfigureSerialPortInitialParameters imports the port settings and applies a fixed line and
 * timeout configuration. It then hands the same timeouts and delays to the communication object,
 * whose exchanges temporarily raise the read timeout and reapply them. Discovery runs the base
 * routine, optionally trims the reported version and name, and copies the SoftwareSum that the
 * communication object captured while reading the device name.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

using System;
using System.Globalization;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Major.MZC.MZC310S.Enums;

public abstract class MZC310SSerialController<TSerialPortCommunication> : EepromDeviceSerialController<TSerialPortCommunication, MZC310SFrameBuilder>
    where TSerialPortCommunication : MZC310SSerialPortCommunication, new()
{
    #region Properties

    /// <summary>
    /// Both discovery methods fill this from the communication object's SoftwareSum; until one of
    /// them runs or a caller sets it, it stays null.
    /// </summary>
    public string SoftwareSum
    {
        get;
        set;
    }

    /// <summary>
    /// Both battery coefficient overrides return an empty string instead of reading anything from
    /// the device.
    /// </summary>
    public override string CoeffABattery
    {
        get { return string.Empty; }
    }

    public override string CoeffBBattery
    {
        get { return string.Empty; }
    }

    #endregion

    #region Obtain_Parameters

    public override string ObtainSerialNumber()
    {
        // Reads a UInt32 at address 0x00F0 and formats it as a number using the current UI
        // culture.
        return ReadUInt32(MZC310SSerialPortCommunication.s_SerialNumberAddress)
            .ToString(CultureInfo.CurrentUICulture);
    }

    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var result = base.ObtainDeviceDiscoveryParameters();

        CorrectDiscoveryInformations(ref result);

        SoftwareSum = SerialCommunication.SoftwareSum;

        return result;
    }

    /// <summary>
    /// Same exchange as ObtainDeviceDiscoveryParameters, but it keeps the version and name strings
    /// at full length.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersWithoutCorrection()
    {
        var result = base.ObtainDeviceDiscoveryParameters();

        SoftwareSum = SerialCommunication.SoftwareSum;

        return result;
    }

    #endregion

    #region Measurement

    public void MeasurementV (out MeasurementV measurementV, out byte errorCode)
    {
        SerialCommunication.MeasurementV (out measurementV, out errorCode);
    }

    public void Measurement2C (out MeasurementXC measurementXC, out ushort errorCode)
    {
        // The overloads without a thyristor flag pass false, which makes the communication layer
        // set bit 7 of the scope byte.
        SerialCommunication.MeasurementXC (MeasurementType.Cable2, out measurementXC, false, out errorCode);
    }

    public void Measurement4C (out MeasurementXC measurementXC, out ushort errorCode)
    {
        SerialCommunication.MeasurementXC (MeasurementType.Cable4, out measurementXC, false, out errorCode);
    }

    public void Measurement2C (out MeasurementXC measurementXC, bool withThyristors, out ushort errorCode)
    {
        SerialCommunication.MeasurementXC (MeasurementType.Cable2, out measurementXC, withThyristors, out errorCode);
    }

    public void Measurement4C (out MeasurementXC measurementXC, bool withThyristors, out ushort errorCode)
    {
        SerialCommunication.MeasurementXC (MeasurementType.Cable4, out measurementXC, withThyristors, out errorCode);
    }

    public void MeasurementAmmeter (out MeasurementXC measurementXC, out ushort errorCode)
    {
        // Always requests the four-wire variant, so the scope byte sent to the device is 0x02.
        SerialCommunication.MeasurementAmmeter (MeasurementType.Cable4, out measurementXC, out errorCode);
    }

    public void ChannelMeasurement (ADType typeOfAD, byte channelNumber, out ushort errorCode, out ushort measurementResult)
    {
        SerialCommunication.ChannelMeasurement (typeOfAD, channelNumber, out errorCode, out measurementResult);
    }

    public void MeasurementTemperature (MeasurementType measurementType, bool fanOn, out MeasurementT Temp, out ushort errorCode)
    {
        SerialCommunication.MeasurementT (measurementType, fanOn, out Temp, out errorCode);
    }

    public bool MeasureOffsetUbUdc()
    {
        return SerialCommunication.MeasureOffsetUbUdc();
    }

    public void RewriteCoefficients()
    {
        SerialCommunication.RewriteCoefficients();
    }
    
    public void MeasureVoltometer(VoltometerChannel channel, bool bitValues, out Double measurementResult)
    {
        SerialCommunication.MeasureVoltometer(channel, bitValues, out measurementResult);
    }
    #endregion

    #region Configure_Port

    public override bool ConfigureSerialPortInitialParameters()
    {
        //Считываание порта с устройства
        if (!SerialPort.ImportPortProperties())
            return false;

        //Конфигурация DCB
        var Dcb = SerialPort.DeviceControlBlock;
        var Timeouts = SerialPort.Timeouts;
        var Delays = SerialPort.Delays;

        // The line is fixed at 19200 baud, 8 data bits, no parity and one stop bit, with DTR
        // enabled, RTS disabled and neither hardware nor software flow control.
        Dcb.BaudRate = Baudrate.Bauds19200;
        Dcb.Parity = Parity.NoParity;
        Dcb.StopBits = StopBits.One;
        Dcb.ByteSize = 8;
        Dcb.EofCharacter = 0xC8;

        Dcb.RtsControl = RtsControl.Disable;
        Dcb.DtrControl = DtrControl.Enable;

        Dcb.OutXCtsFlow = false;
        Dcb.OutXDsrFlow = false;

        Dcb.InX = false;
        Dcb.OutX = false;

        //Конфигурация таймаутов
        Timeouts.ReadIntervalTimeout = 20;
        Timeouts.ReadTotalTimeoutConstant = 500;
        Timeouts.ReadTotalTimeoutMultiplier = 60;
        Timeouts.WriteTotalTimeoutConstant = 500;
        Timeouts.WriteTotalTimeoutMultiplier = 20;

        //Установка конфигурации на устройство
        SerialPort.SetDeviceControlBlock (Dcb);
        SerialPort.SetTimeouts (Timeouts, SerialPort.Delays);

        // This must happen before any measurement call. Every communication exchange reapplies its
        // Timeouts and Delays after changing the read timeout, and without this assignment those
        // calls would carry default values.
        SerialCommunication.Timeouts = Timeouts;
        SerialCommunication.Delays = Delays;

        SerialPort.Purge (true, true, true, true);
        SerialPort.SetPortProperties();

        // Only this call's result is checked, and false throws InvalidPortSettingsException; a
        // failed import at the start returns false instead of throwing.
        if (!SerialPort.SetPortProperties())
            throw new InvalidPortSettingsException();

        return true;
    }

    #endregion

    #region Correction_Of_Information

    /// <summary>
    /// Trims only on success and when both strings are non-empty; a version shorter than 4
    /// characters or a name shorter than 8 is kept whole.
    /// </summary>
    private void CorrectDiscoveryInformations (ref DeviceDiscoveryResult result)
    {
        // For example, a version of "1.05b" becomes "1.05" and a name of "ABCDEFGHIJ" becomes
        // "ABCDEFGH". When OperationResult is false, neither string's Length is read.
        if (result.OperationResult == true && result.SoftwareVersion.Length > 0 && result.DeviceName.Length > 0)
        {
            result.SoftwareVersion = result.SoftwareVersion.Substring (0, Math.Min (4, result.SoftwareVersion.Length));
            result.DeviceName = result.DeviceName.Substring (0, Math.Min (8, result.DeviceName.Length));
        }
    }

    #endregion
}
