/*
 * Serial controller for the MIC2511 charger USB board that passes each device command (firmware
 * upgrade steps, accessory power lines, remote triggers, debug counters, device type) directly to
 * its typed serial communication object. Discovery and the connection test both read the device
 * name string and cut fields out of it at fixed character positions. Any exception raised there,
 * including from slicing a string that is too short, is caught and returned as a failed result
 * carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Major.MIC;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

public abstract class MIC2511ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder> : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>, IDebugService, IControllerTestability
    where TSerialPortCommunication : MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder, new()
{
    #region Overrides of EeSerialController

    /// <summary>
    /// The read timeout comes from the shared MIC2511 timeout constants, not from a value set on
    /// this class.
    /// </summary>
    public override uint ReadTotalTimeout => MIC2511CommunicationTimeouts.MIC2511ChargerUsbBoardCommunicationTimeout;


    #region Device specific overrides

    /// <summary>
    /// Reuses the hardware type list of MIC2511SerialController, so both controllers see the same
    /// list.
    /// </summary>
    public List<string> MeterHwTypes => MIC2511SerialController.MeterHwTypes;

    public override string CoeffABattery => throw new NotImplementedException();
    public override string CoeffBBattery => throw new NotImplementedException();

    public override double GetSupplyVoltageBit()
    {
        throw new NotImplementedException();
    }

    #endregion

    #endregion

    #region Methods

    public void UpgradeEraseMemoryEnterCalibrationMode() => SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();

    public void SetAccPwrLine(byte bLinesStatus) => SerialCommunication.AccPwrLineControl(bLinesStatus);

    public void AutoisoRemoteTrigger() => SerialCommunication.AutoisoRemoteTrigger();

    public void CuBoardRemoteTrigger() => SerialCommunication.CuBoardRemoteTrigger();

    public string AutoisoGetFirmwareVersion() => SerialCommunication.AutoisoGetFirmwareVersion();

    public byte GetAccPwrLineStatus() => SerialCommunication.GetAccPwrLineStatus();

    public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage) => SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);

    public void UpgradeSendCrcAndComplete(ushort crc) => SerialCommunication.UpgradeSendCrcAndComplete(crc);

    public bool CheckBootloaderMode() => SerialCommunication.CheckBootloaderMode();

    public List<ServiceCountersContainer> DebugServiceGetData(DebugServiceTypeOfData typeOfData) => SerialCommunication.DebugServiceGetData(typeOfData);

    public string ObtainDeviceType() => SerialCommunication.ObtainDeviceType();

    #endregion

    #region Implementation of TelbetorDeviceController<TDevice,TSerialPortCommunication,TFrameBuilder>

    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        DeviceDiscoveryResult result = new(); try
        {
            string information = SerialCommunication.ObtainDeviceName();
            // Characters 10–12 and 13–16 are joined with a hyphen, so "ABC1234" at those positions
            // becomes "ABC-1234"; a string shorter than 17 characters makes Substring throw, which
            // the catch below turns into a failed result.
            result.DeviceName = $"{information.Substring(10, 3)}-{information.Substring(13, 4)}";
            result.SerialNumber = information.Substring(0, 6);
            // The character at index 6 is the major part and indexes 7–8 the minor part, so "1"
            // and "05" give "1.05".
            result.SoftwareVersion = $"{information[6]}.{information.Substring(7, 2)}";
            result.OperationResult = true;
        }
        catch (Exception exc)
        {
            result.OperationResult = false;
            result.ErrorMessage = exc.Message;
        }
        return result;
    }

    public override ControllerTestResult TestOpenedController()
    {
        ControllerTestResult result = new();
        try
        {
            string deviceInformation = SerialCommunication.ObtainDeviceName();
            // Takes the same seven characters as discovery, but unsplit.
            string deviceName = deviceInformation.Substring(10, 7);
            // Hyphens are stripped before the check, and a match only needs one known meter name
            // to appear anywhere in the slice.
            if (!MeterDeviceNames.Any(device => deviceName.Replace("-", "").Contains(device)))
                throw new AnswerIncorrectException(Device);

            result.TestResult = true;
            result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, deviceName);
        }
        catch (Exception exc)
        {
            // An unrecognised device reaches here through AnswerIncorrectException, so its message
            // becomes the test message.
            result.TestMessage = exc.Message;
            result.TestResult = false;
        }

        return result;
    }

    #endregion

}
