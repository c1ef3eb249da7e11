/*
 * Exposes the MIC-RS2 instrument to the rest of the program as a product whose every operation is
 * handed to its MICRS2SerialController, reached through Realizer. Some calls go to that controller
 * directly: open, close, tests, discovery, update and measurement switching. Others go one level
 * deeper to the measurement board, Realizer.MB: calibration and user modes, memory reads and
 * writes, serial number, CRC and the post-upgrade checks. Only the uncertainty calculation, the
 * calibration-time address and the upgrade instruction text are answered here without touching the
 * device. Callers normally open the controller before any command that talks to the instrument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Telbetor.ComponentModel;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Products.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2;

[ComponentDescription(nameof(Major.Properties.Resources.CID_MICRS2SerialController))]
[ComponentDataStoragePlace("MICRS2")]
public class MICRS2 : Product<MICRS2SerialController>, IControllerTestability, IDiscoverableDeviceController,
    IAccess, IUpdateProcessComplete, IUpdateProcess, ISwitchHVOff, ISetVoltage, IVoltageNoScaleMeasure,
    IResetDiagnosticTimers, ICheckMeasure, IHVSetVoltageCurrentCalibration, ISwitchCurrentSourceRCONT,
    ISwitchCurrentSourceRCONTOff, IUncertaintyOfMeasurement, IMeasure, ISetLedState, ICalibrationTime,
    IMemoryDeviceParameter, ISerialNumber, IUpdateCRC
{
    public override string Name => Major.Properties.Resources.MICRS2;
    /// <summary>
    /// The product has no picture or system id of its own; both come from the measurement board, so
    /// the id reported here is that board's value.
    /// </summary>
    public override Image SchemaImage => Realizer.MB.SchemaImage;
    /// <summary>
    /// Follows the measurement board's DeviceSystemId, which that board sets to 146.
    /// </summary>
    public override int DeviceSystemId => Realizer.MB.DeviceSystemId;

    public void SwitchHVOff()
    {
        // Goes through the controller, which forwards it to the measurement board's realizer.
        Realizer.SwitchHVOff();
    }

    public void VoltageNoScaleMeasure(byte channel, out float Value)
    {
        Realizer.VoltageNoScaleMeasure(channel, out Value);
    }

    public void ResetDiagnosticTimers()
    {
        Realizer.ResetDiagnosticTimers();
    }

    public void CheckMeasure(byte channel, out float value)
    {
        Realizer.CheckMeasure(channel, out value);
    }


    public void HVSetVoltageCurrentCalibration(ushort HvVoltage)
    {
        Realizer.HVSetVoltageCurrentCalibration(HvVoltage);
    }

    public void SwitchCurrentSourceRCONT()
    {
        Realizer.SwitchCurrentSourceRCONT();
    }

    public void SwitchCurrentSourceRCONTOff()
    {
        Realizer.SwitchCurrentSourceRCONTOff();
    }

    /// <summary>
    /// Read live from the controller, whose backing field the shared update routine advances by
    /// reference while an update runs.
    /// </summary>
    public decimal UpdateProgress => Realizer.UpdateProgress;

    #region IDiscoverableDeviceController

    /// <summary>
    ///     Обнаружить прибор
    /// </summary>
    /// <returns>Результат обнаружения прибора</returns>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        // The controller splits the measurement board's reported version string into software and
        // hardware parts before returning it here.
        return Realizer.ObtainDeviceDiscoveryParameters();
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return Realizer.ObtainDeviceDiscoveryParametersInBackground();
    }

    #endregion

    #region IControllerTestability

    public string ObtainDeviceName()
    {
        return Realizer.ObtainDeviceName();
    }

    /// <summary>
    ///     Проверить закрытый контроллер
    /// </summary>
    /// <returns>Код ошибки проверки контроллера</returns>
    public ControllerTestResult TestClosedController()
    {
        // On the controller this opens the port, switches the device into boot and legacy mode,
        // tests it, and closes the port again.
        return Realizer.TestClosedController();
    }

    public ControllerTestResult TestOpenedController()
    {
        return Realizer.TestOpenedController();
    }

    /// <summary>
    ///     Проверить закрытый контроллер в фоне
    /// </summary>
    /// <returns>Код ошибки проверки контроллера</returns>
    public ControllerTestResult TestClosedControllerInBackground()
    {
        return Realizer.TestClosedControllerInBackground();
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        return Realizer.TestOpenedControllerInBackground();
    }

    #endregion
    #region Common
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

    public void EnterCalibration()
    {
        // Calibration, user mode and mode checks are board-level commands, so they bypass the
        // controller and go to the measurement board.
        Realizer.MB.EnterCalibration();
    }

    public void EnterUserMode()
    {
        Realizer.MB.EnterUserMode();
    }

    public bool CheckCalibrationMode()
    {
        return Realizer.MB.CheckCalibrationMode();
    }

    public bool CheckCheckingMode()
    {
        return Realizer.MB.CheckCheckingMode();
    }

    public bool CheckBootloaderMode()
    {
        // True as soon as either board, measurement or charger/USB, reports that it is in
        // bootloader mode.
        return Realizer.CheckBootloaderMode();
    }

    public void UpdateProcess(string path)
    {
        // Runs the shared firmware update over both boards; progress can be polled through
        // UpdateProgress while it runs.
        Realizer.UpdateProcess(path);
    }

    /// <summary>
    ///     Вольтаж напряжений
    /// </summary>
    /// <param name="dacValue">DAC код</param>
    public void SetVoltageLv(ushort dacValue)
    {
        // Sends the raw DAC code unchanged; any conversion to volts is left to the measurement
        // board.
        Realizer.SetVoltageVoltgeLv(dacValue);
    }

    /// <summary>
    ///     Вольтаж напряжений
    /// </summary>
    /// <param name="dacValue">DAC код</param>
    public void SetVoltageHv(ushort dacValue)
    {
        Realizer.SetVoltageVoltgeHv(dacValue);
    }

    public void SetState(MeasureTypeEnum measureType, ushort voltage)
    {
        // The interface's SetState is served by the controller's SetSubState with the same
        // arguments.
        Realizer.SetSubState(measureType, voltage);
    }

    public UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
    {
        // Computed locally from the measured value and function using the MIC5001 uncertainty
        // model; no command is sent to the device.
        return UncertaintyOfMeasurement.UncertaintyMIC5001(measurementValue, measurementFunction);
    }

    public MeasureResultContainer GetMeasure()
    {
        return Realizer.GetMeasure();
    }

    public void SetLedState(byte stateLed, bool stateBacklight)
    {
        Realizer.SetLedState(stateLed, stateBacklight);
    }

    public ushort GetCalibrationTimeStartAddress()
    {
        // The start address is a fixed constant for this product and is not read from the device.
        return 150;
    }

    /// <summary>
    ///     Записать параметр прибора в ПЗУ
    /// </summary>
    /// <param name="parameterValue">Значение параметра</param>
    /// <param name="parameterName">Имя параметра</param>
    /// <param name="parameterValueType">Тип значения параметра</param>
    public void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName,
        DeviceParameterValueType parameterValueType)
    {
        // The measurement board resolves parameterName to an address in its own name-to-address
        // table and writes the value in the given type.
        Realizer.MB.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);
    }

    /// <summary>
    ///     Считать параметр прибора из ПЗУ
    /// </summary>
    /// <param name="parameterName">Имя параметра</param>
    /// <param name="parameterValueType">Тип значения параметра</param>
    /// <returns>Значение параметра</returns>
    public double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType)
    {
        return Realizer.MB.ReadDeviceParameterFromMemory(parameterName, parameterValueType);
    }

   
    /// <summary>
    /// Looks the name up in the measurement board's parameter table, so only names that board has
    /// registered resolve.
    /// </summary>
    public ushort GetMemoryLocation(string parameterName)
    {
        return Realizer.MB.GetMemoryLocation(parameterName);
    }

    public float ReadSingle(ushort memoryAddress)
    {
        return Realizer.MB.ReadSingle(memoryAddress);
    }

    public void WriteUInt16(ushort memoryAddress, ushort memoryValue)
    {
        Realizer.MB.WriteUInt16(memoryAddress, memoryValue);
    }

    public void WriteByte(ushort memoryAddress, byte memoryValue)
    {
       Realizer.MB.WriteByte(memoryAddress, memoryValue);
    }

    public byte ReadByte(ushort memoryAddress)
    {
        return Realizer.MB.ReadByte(memoryAddress);
    }

    public List<string> GetAllCoefficientsNames()
    {
        return Realizer.MB.GetAllCoefficientsNames();
    }

    /// <summary>
    /// The board fills listCrc with each recalculated CRC and its associated value; the list is
    /// created by the callee.
    /// </summary>
    public void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
    {
        Realizer.MB.UpdateCrc(out listCrc);
    }

    public void SetSerialNumber(string serialNumber)
    {
        Realizer.MB.SetSerialNumber(serialNumber);
    }

    public string GetSerialNumber()
    {
        return Realizer.MB.GetSerialNumber();
    }

    public bool CheckCommunicationAfterUpgrade()
    {
        return Realizer.MB.CheckCommunicationAfterUpgrade();
    }

    public int GetTimeToStartAfterUpdate()
    {
        return Realizer.MB.GetTimeToStartAfterUpdate();
    }

    public string GetUpgradeInstruction()
    {
        // Plain resource text for the operator; no device communication happens.
        return Telbetor.Devices.Products.Major.MIC.MICRSX.Properties.Resources.M_UpgradeInstruction;
    }

    public void PreparationForUpdate()
    {
        // Must run before UpdateProcess: it switches the charger board into boot mode, waits, and
        // then moves the measurement board into legacy communication.
        Realizer.PreparationForUpdate();
    }

    #endregion

}
