/*
 * Presents the MIC2511 device to the rest of the program through many capability interfaces, with
 * almost every member passing straight to the Realizer object inherited from the product base.
 * Most calls go to Realizer.MeasBoard. Supply checking goes to Realizer.ChargerUsbBoard.
 * Connection, discovery, controller tests, bootloader detection, measurement values, events, key
 * states, setup and firmware update go to Realizer itself. The class keeps no state of its own, so
 * any call order the device needs, such as opening before use, comes from Realizer and its boards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Telbetor.ComponentModel;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511;

/// <summary>
/// Each interface member here is a one-line pass-through, except the general-purpose DAC pair,
/// which is mapped onto the Riso voltage DAC, and Uncertainty, which is computed without the
/// device.
/// </summary>
[ComponentDataStoragePlace("MIC2511")]
public class MIC2511 : Product<MIC2511SerialController>, IDiscoverableDeviceController, IControllerTestability, IMemoryDeviceParameter, IUpdateCRC, ICheckSupply, ISerialNumber, IAccess, IDeviceSource, IMeterEvent, IPowerKeyState,
    IStopButtonMode, IVoltageNoScaleMeasure, ISwitchHVOff, IHVSetVoltageCurrentCalibration, IDacGeneralPurpose, ICalibrationDate, INextCalibrationDate, ICalibrationTime, IResetDiagnosticTimers, ICheckMeasure, IRelay, IGeneratorRx, IGeneratorRcont, IUncertaintyOfMeasurement, ISetMacAddress
    , IUpdateProcess, ISetup
{
    /// <summary>
    /// Name, schema image and system id all come from the measurement board, so the product reports
    /// that board's identity. Each read asks the board again, because expression-bodied properties
    /// cache nothing.
    /// </summary>
    public override string Name => Realizer.MeasBoard.Name;
    public override Image SchemaImage => Realizer.MeasBoard.SchemaImage;
    public override int DeviceSystemId => Realizer.MeasBoard.DeviceSystemId;
    /// <summary>
    /// These status properties are read from Realizer on every access. They show whatever Realizer
    /// currently holds; this class neither refreshes nor stores them.
    /// </summary>
    public SmsContainerChargingStatus BatteryState => Realizer.BatteryState;
    public PowerButtonDetectedMode PowerKeyState => Realizer.PowerKeyState;
    public bool IsAutoIsoConnected => Realizer.IsAutoisoConnected;
    public bool IsRAutozero => Realizer.IsRAutozero;
    public bool IsStopKeyPressed => Realizer.IsStopKeyPressed;
    public List<string> Errors => Realizer.Errors;
    public decimal UpdateProgress => Realizer.UpdateProgress;

    /// <summary>
    /// The foreground and background discovery variants map one-to-one onto Realizer methods of the
    /// same name, so any difference between them lies in Realizer.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        return Realizer.ObtainDeviceDiscoveryParameters();
    }
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return Realizer.ObtainDeviceDiscoveryParametersInBackground();
    }
    public string ObtainDeviceName()
    {
        return Realizer.ObtainDeviceName();
    }

    /// <summary>
    /// The four controller tests, closed or opened, each with a background variant, only forward to
    /// Realizer and return its result unchanged.
    /// </summary>
    public ControllerTestResult TestClosedController()
    {
        return Realizer.TestClosedController();
    }
    public ControllerTestResult TestOpenedController()
    {
        return Realizer.TestOpenedController();
    }
    public ControllerTestResult TestClosedControllerInBackground()
    {
        return Realizer.TestClosedControllerInBackground();
    }
    public ControllerTestResult TestOpenedControllerInBackground()
    {
        return Realizer.TestOpenedControllerInBackground();
    }

    /// <summary>
    /// Parameter access by name goes to the measurement board, which resolves parameterName and
    /// parameterValueType. The raw ReadSingle, WriteUInt16, WriteByte and ReadByte calls below take
    /// ushort addresses such as those returned by GetMemoryLocation.
    /// </summary>
    public void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName, DeviceParameterValueType parameterValueType)
    {
        Realizer.MeasBoard.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);
    }

    public double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType)
    {
        return Realizer.MeasBoard.ReadDeviceParameterFromMemory(parameterName, parameterValueType);
    }

    public ushort GetMemoryLocation(string parameterName)
    {
        return Realizer.MeasBoard.GetMemoryLocation(parameterName);
    }

    public float ReadSingle(ushort memoryAddress)
    {
        return Realizer.MeasBoard.ReadSingle(memoryAddress);
    }

    public void WriteUInt16(ushort memoryAddress, ushort memoryValue)
    {
        Realizer.MeasBoard.WriteUInt16(memoryAddress, memoryValue);
    }

    public void WriteByte(ushort memoryAddress, byte memoryValue)
    {
        Realizer.MeasBoard.WriteByte(memoryAddress, memoryValue);
    }

    public byte ReadByte(ushort memoryAddress)
    {
        return Realizer.MeasBoard.ReadByte(memoryAddress);
    }

    public List<string> GetAllCoefficientsNames()
    {
        return Realizer.MeasBoard.GetAllCoefficientsNames();
    }

    /// <summary>
    /// listCrc is assigned only by the board's own out parameter; this method adds nothing to the
    /// list.
    /// </summary>
    public void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
    {
        Realizer.MeasBoard.UpdateCrc(out listCrc);
    }

    /// <summary>
    /// This is the only member routed to the charger USB board rather than the measurement board or
    /// Realizer.
    /// </summary>
    public CheckSupplyResult CheckSupply()
    {
        return Realizer.ChargerUsbBoard.CheckSupply();
    }

    public void SetSerialNumber(string serialNumber)
    {
        Realizer.MeasBoard.SetSerialNumber(serialNumber);
    }

    public string GetSerialNumber()
    {
        return Realizer.MeasBoard.GetSerialNumber();
    }

    /// <summary>
    /// Open, Close and InitializeSerialPort act on Realizer as a whole, not on a single board, and
    /// return its success flag as is.
    /// </summary>
    public bool Open()
    {
        return Realizer.Open();
    }

    public bool Close()
    {
        return Realizer.Close();
    }

    public bool InitializeSerialPort()
    {
        return Realizer.InitializeSerialPort();
    }

    /// <summary>
    /// Mode changes and the calibration and checking mode queries go to the measurement board. The
    /// bootloader query below goes to Realizer instead.
    /// </summary>
    public void EnterCalibration()
    {
        Realizer.MeasBoard.EnterCalibration();
    }

    public void EnterUserMode()
    {
        Realizer.MeasBoard.EnterUserMode();
    }

    public bool CheckCalibrationMode()
    {
        return Realizer.MeasBoard.CheckCalibrationMode();
    }

    public bool CheckCheckingMode()
    {
        return Realizer.MeasBoard.CheckCheckingMode();
    }

    public bool CheckBootloaderMode()
    {
        return Realizer.CheckBootloaderMode();
    }

    /// <summary>
    /// Channel numbers are passed through unchanged, and Value is set by the board call.
    /// </summary>
    public void VoltageNoScaleMeasure(byte channel, out float Value)
    {
        Realizer.MeasBoard.VoltageNoScaleMeasure(channel, out Value);
    }

    /// <summary>
    /// Measurement values and arrays come from Realizer, not from the measurement board.
    /// </summary>
    public double GetDoubleValue(IdValueEnum id)
    {
        return Realizer.GetDoubleValue(id);
    }

    public List<double[]> GetDoubleArrayValues()
    {
        return Realizer.GetDoubleArrayValues();
    }

    public void SetEvent(EventContainer eventContainer)
    {
        Realizer.SetEvent(eventContainer);
    }

    /// <summary>
    /// GetMeasurements returns nothing, so any results stay inside Realizer.
    /// </summary>
    public void GetMeasurements()
    {
        Realizer.GetMeasurements();
    }

    /// <summary>
    /// Clearing the power and stop key states goes to Realizer, which also supplies PowerKeyState
    /// and IsStopKeyPressed above.
    /// </summary>
    public void ClearPowerKeyState()
    {
        Realizer.ClearPowerKeyState();
    }

    public void ClearStopKeyState()
    {
        Realizer.ClearStopKeyState();
    }

    /// <summary>
    /// HV control and calibration voltage setting go to the measurement board. HV_Voltage is
    /// forwarded as a raw ushort with no range check here.
    /// </summary>
    public void SwitchHVOff()
    {
        Realizer.MeasBoard.SwitchHVOff();
    }

    public void HVSetVoltageCurrentCalibration(ushort HV_Voltage)
    {
        Realizer.MeasBoard.HVSetVoltageCurrentCalibration(HV_Voltage);
    }

    public ushort GetCalibrationTimeStartAddress()
    {
        return Realizer.MeasBoard.GetCalibrationTimeStartAddress();
    }

    public void ResetDiagnosticTimers()
    {
        Realizer.MeasBoard.ResetDiagnosticTimers();
    }

    public void CheckMeasure(byte channel, out float value)
    {
        Realizer.MeasBoard.CheckMeasure(channel, out value);
    }

    /// <summary>
    /// Relay ids are forwarded unchanged; RelayAllOff leaves the choice of which relays to switch
    /// to the board.
    /// </summary>
    public void RelayOn(byte relayId)
    {
        Realizer.MeasBoard.RelayOn(relayId);
    }

    public void RelayOff(byte relayId)
    {
        Realizer.MeasBoard.RelayOff(relayId);
    }

    public void RelayAllOff()
    {
        Realizer.MeasBoard.RelayAllOff();
    }

    public void SetDacRisoI(ushort dacValue)
    {
        Realizer.MeasBoard.SetDacRisoI(dacValue);
    }

    public void SetDacRisoU(ushort dacValue)
    {
        Realizer.MeasBoard.SetDacRisoU(dacValue);
    }

    /// <summary>
    /// The general-purpose DAC is the Riso voltage DAC. For example, SetDacGeneralPurpose(1000)
    /// calls SetDacRisoU(1000), and the Riso current DAC is not touched.
    /// </summary>
    public void SetDacGeneralPurpose(ushort dacValue)
    {
        SetDacRisoU(dacValue);
    }

    /// <summary>
    /// "Off" writes 0 to the same Riso voltage DAC through SetDacRisoU, so it differs from
    /// SetDacGeneralPurpose(0) only in name.
    /// </summary>
    public void SetDacGeneralPurposeOff()
    {
        SetDacRisoU(0);
    }

    public void SetGeneratorRxOn()
    {
        Realizer.MeasBoard.SetGeneratorRxOn();
    }

    public void SetGeneratorRcontOn()
    {
        Realizer.MeasBoard.SetGeneratorRcontOn();
    }

    /// <summary>
    /// Last and next calibration dates and the calibration time are stored and read by the
    /// measurement board; GetCalibrationTimeStartAddress above gives the board address for that
    /// data.
    /// </summary>
    public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
    {
        Realizer.MeasBoard.SetLastCalibrationDateTime(lastCalibrationDate);
    }

    public DateTime GetLastCalibrationDateTime()
    {
        return Realizer.MeasBoard.GetLastCalibrationDateTime();
    }

    public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
    {
        Realizer.MeasBoard.SetNextCalibrationDateTime(nextCalibrationDate);
    }

    public DateTime GetNextCalibrationDateTime()
    {
        return Realizer.MeasBoard.GetNextCalibrationDateTime();
    }

    public CalibrationDateContainer GetCalibrationTime()
    {
        return Realizer.MeasBoard.GetCalibrationTime();
    }

    /// <summary>
    /// No device call is made: the result comes from the static MIC2511 routine in
    /// UncertaintyOfMeasurement, so it also works while the device is not connected.
    /// </summary>
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        return UncertaintyOfMeasurement.UncertaintyMIC2511(measurmentValue, measurementFunction);
    }

    /// <summary>
    /// Both MAC methods take the interface type and forward it to the measurement board with the
    /// address string unchanged.
    /// </summary>
    public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress)
    {
        Realizer.MeasBoard.SetMacAddress(interfaceType, macAddress);
    }

    public string GetAddressMac(MacAddressInterfaceEnum typeInterface)
    {
        return Realizer.MeasBoard.GetAddressMac(typeInterface);
    }

    /// <summary>
    /// UpdateProcess passes only the file path to Realizer. Progress can be read through the
    /// UpdateProgress property, which also comes from Realizer.
    /// </summary>
    public void UpdateProcess(string path)
    {
        Realizer.UpdateProcess(path);
    }

    /// <summary>
    /// The setup container is returned as Realizer builds it, typed as the base SetupContainerBase.
    /// </summary>
    public SetupContainerBase GetSetup()
    {
       return Realizer.GetSetup();
    }
}
