/*
 * Defines the device class for system id 52. It forwards measurement, voltage, current-source, LED
 * and diagnostic calls to the Realizer supplied by the EepromProductPattern base. Calibration and
 * user-mode entry send nothing to the device. Its mode checks depend only on whether a discovery
 * query succeeds. For firmware upgrade it supplies the shared PAT86 timing, key and flash-layout
 * constants plus its own file name and device names, while its page-transfer and bootloader
 * members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Measurments.Enums;
using Upgrade = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;

namespace Telbetor.Devices.Products.Major.MIC.MIC5001;

[ComponentDataStoragePlace("MIC5001")]
public class MIC5001 
:
    EepromProductPattern<MIC5001SerialController, MIC2501SerialPortCommunication<MIC2501FrameBuilder>, MIC2501FrameBuilder>,
    ISwitchHVOff,
    ISetVoltage,
    IVoltageNoScaleMeasure,
    IResetDiagnosticTimers,
    ICheckMeasure,
    IHVSetVoltageCurrentCalibration,
    ISwitchCurrentSourceRCONT,
    ISwitchCurrentSourceRCONTOff,
    IUncertaintyOfMeasurement,
    IMeasure,
    ISetLedState,
    ICalibrationTime,
    IMemoryDeviceParameter,
    IUpgrade,
    IDiscoverableDeviceController,
    IControllerTestability
{
    /// <summary>
    /// Each device class returns its own system id; 52 is the value reported for this one.
    /// </summary>
    public override int DeviceSystemId => 52;

    public override string Name => Resources.MIC5001;

    public void SwitchHVOff() => Realizer.SwitchHVOff();

    public void VoltageNoScaleMeasure(byte channel, out float Value) => Realizer.VoltageNoScaleMeasure(channel, out Value);

    public void ResetDiagnosticTimers() => Realizer.ResetDiagnosticTimers();

    public void CheckMeasure(byte channel, out float value) => Realizer.CheckMeasure(channel, out value);

    public void HVSetVoltageCurrentCalibration(ushort HvVoltage) => Realizer.HVSetVoltageCurrentCalibration(HvVoltage);

    public void SwitchCurrentSourceRCONT() => Realizer.SwitchCurrentSourceRCONT();

    public void SwitchCurrentSourceRCONTOff() => Realizer.SwitchCurrentSourceRCONTOff();

    /// <summary>
    /// Left empty, so a caller that enters calibration before calibrating sends no command to this
    /// device.
    /// </summary>
    public override void EnterCalibration()
    {
        //Do nothing
    }

    public override void EnterUserMode()
    {
        //Do nothing
    }

    /// <summary>
    /// Returns the OperationResult of a discovery query, so this is true whenever that query
    /// succeeds.
    /// </summary>
    public override bool CheckCalibrationMode() => ObtainDeviceDiscoveryParameters().OperationResult;
    /// <summary>
    /// Reuses the calibration check, so the calibration and checking mode answers are always equal.
    /// </summary>
    public override bool CheckCheckingMode() => CheckCalibrationMode();
    /// <summary>
    /// The Lv and Hv setters pass the raw DAC value through unchanged to the Realizer's
    /// SetVoltageVoltgeLv and SetVoltageVoltgeHv.
    /// </summary>
    public void SetVoltageLv(ushort dacValue) => Realizer.SetVoltageVoltgeLv(dacValue);
    public void SetVoltageHv(ushort dacValue) => Realizer.SetVoltageVoltgeHv(dacValue);

    public UncertaintyOfMeasurementResult Uncertainty(
        double measurementValue,
        MeasurementFunction measurementFunction
    ) => UncertaintyOfMeasurement.UncertaintyMIC5001(measurementValue, measurementFunction);

    public MeasureResultContainer GetMeasure() => Realizer.GetMeasure();

    /// <summary>
    /// Forwards both arguments to the Realizer's SetSubState.
    /// </summary>
    public void SetState(
        MeasureTypeEnum measureType,
        ushort voltage
    ) => Realizer.SetSubState(measureType, voltage);

    public void SetLedState(byte stateLed, bool stateBacklight) => Realizer.SetLedState(stateLed, stateBacklight);

    /// <summary>
    /// Fixed address at which the calibration time is stored for this device.
    /// </summary>
    public ushort GetCalibrationTimeStartAddress() => 0x96;

    /// <summary>
    /// Returns true without contacting the device, so the post-upgrade communication check always
    /// passes.
    /// </summary>
    public bool CheckCommunicationAfterUpgrade() => true;

    /// <summary>
    /// These members add no values of their own: upgrade delays, RC4 and XOR keys, flash filler and
    /// line-end bytes, firmware bounds and packet length all come from Pat86UpgradeConsts.
    /// </summary>
    public int GetTimeToDelayStartAfterUpdate() => Upgrade.Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;
    public int GetTimeToStartAfterUpdate() => Upgrade.Pat86UpgradeConsts.GetTimeToStartAfterUpdate;
    public byte[] GetUpgradeKeyValueRC4() => Upgrade.Pat86UpgradeConsts.GetConstKeyValueRC4;
    public int GetUpgradeRC4IndexRandomValue1() => Upgrade.Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
    public int GetUpgradeRC4IndexRandomValue2() => Upgrade.Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
    public byte[] GetUpgradeKeyXor() => Upgrade.Pat86UpgradeConsts.GetConstKeyXor;
    public byte GetFlashContentCharDefaultValue() => Upgrade.Pat86UpgradeConsts.GetFlashContentCharDefaultValue;
    public byte GetFlashContentCharLF() => Upgrade.Pat86UpgradeConsts.GetFlashContentCharLF;
    public byte GetFlashContentCharCR() => Upgrade.Pat86UpgradeConsts.GetFlashContentCharCR;
    public uint GetFirmwarePositionStart() => Upgrade.Pat86UpgradeConsts.GetFirmwarePositionStart;
    public uint GetFirmwarePositionEnd() => Upgrade.Pat86UpgradeConsts.GetFirmwarePositionEnd;
    public ushort GetUpgradePacketLength() => Upgrade.Pat86UpgradeConsts.GetUpgradePacketLength;
    /// <summary>
    /// The deviceTypes argument is ignored, and the same file name is always returned.
    /// </summary>
    public string GetFirmwareFileName(string deviceTypes) => "MIC-5001_MB_Firmware.hex";
    /// <summary>
    /// Reports that firmware verification is not required.
    /// </summary>
    public FirmwareVerificationType GetFirmwareVerificationType() =>
        FirmwareVerificationType.No;
    /// <summary>
    /// UpgradeEraseMemoryEnterCalibrationMode, UpgradeSendPage, UpgradeSendCrcAndComplete,
    /// CheckBootloaderMode, ObtainDeviceType and GetUpgradeInstruction all throw
    /// NotSupportedException, so upgrade code must not call them for this device.
    /// </summary>
    public void UpgradeEraseMemoryEnterCalibrationMode() => throw new NotSupportedException();
    public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage) => throw new NotSupportedException();
    public void UpgradeSendCrcAndComplete(ushort crc) => throw new NotSupportedException();
    public bool CheckBootloaderMode() => throw new NotSupportedException();
    public string ObtainDeviceType() => throw new NotSupportedException();
    /// <summary>
    /// Each call returns a new list holding both names. GetDeviceTypes returns a new empty list.
    /// </summary>
    public List<string> GetDeviceName() => new() { "MIC-5001", "TM-5001" };
    public List<string> GetDeviceTypes() => new();
    public string GetUpgradeInstruction() => throw new NotSupportedException();
}
