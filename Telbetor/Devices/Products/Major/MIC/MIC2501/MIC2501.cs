using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Telbetor.Devices.Products.Major.MIC.MIC30;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2501;

[ComponentDataStoragePlace(nameof(MIC2501))]
public partial class MIC2501 : EepromProductPattern<MIC2501SerialController, MIC2501SerialPortCommunication<MIC2501FrameBuilder>,
        MIC2501FrameBuilder>, ISwitchHVOff, IVoltageNoScaleMeasure, IResetDiagnosticTimers, ICheckMeasure,
    IHVSetVoltageCurrentCalibration, ISwitchCurrentSourceRCONT, ISwitchCurrentSourceRCONTOff, IMeasure, ISetLedState,
    IUncertaintyOfMeasurement, ICalibrationTime, IMemoryDeviceParameter, IUpgrade, IDiscoverableDeviceController,
    IControllerTestability
{
    public override string Name => Resources.MIC2501;

    /// <summary>
    /// The system id 40 must stay distinct from the other device types.
    /// </summary>
    public override int DeviceSystemId => 40;

    public void SwitchHVOff()
    {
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

    /// <summary>
    /// This one call covers both voltage and current high-voltage calibration, unlike the separate
    /// calls in MIC2510Pattern.
    /// </summary>
    public void HVSetVoltageCurrentCalibration(ushort HvVoltage)
    {
        Realizer.HVSetVoltageCurrentCalibration(HvVoltage);
    }

    /// <summary>
    ///     Включить источник тока RCONT чтобы появилось напряжение на щупах
    ///     параметр BUZZER_VOLT_v
    /// </summary>
    public void SwitchCurrentSourceRCONT()
    {
        Realizer.SwitchCurrentSourceRCONT();
    }

    /// <summary>
    ///     Отключить источник тока RCONT чтобы исчезло напряжение на щупах
    /// </summary>
    public void SwitchCurrentSourceRCONTOff()
    {
        Realizer.SwitchCurrentSourceRCONTOff();
    }

    /// <summary>
    ///     Войти в режим калибровки
    /// </summary>
    public override void EnterCalibration()
    {
    }

    /// <summary>
    ///     войти в пользовательский режим
    /// </summary>

    public override void EnterUserMode()
    {
    }

    /// <summary>
    ///     определить режим работы
    /// </summary>
    /// <returns>true если режим калибровки</returns>
    public override bool CheckCalibrationMode()
    {
        // The device counts as being in calibration mode whenever discovery succeeds, since the
        // enter-mode methods send nothing.
        return ObtainDeviceDiscoveryParameters().OperationResult;
    }

    public override bool CheckCheckingMode()
    {
        // Checking mode is reported exactly like calibration mode.
        return CheckCalibrationMode();
    }

    /// <summary>
    ///     получить результат измерения
    /// </summary>
    public MeasureResultContainer GetMeasure()
    {
        return Realizer.GetMeasure();
    }

    /// <summary>
    ///     Устанавливает состояние прибора MIC-2501
    /// </summary>
    public void SetState(MeasureTypeEnum measureType, ushort voltage)
    {
        // The public name is SetState, but it forwards to SetSubState.
        Realizer.SetSubState(measureType, voltage);
    }

    /// <summary>
    ///     Отправляет в MIC-2501 устанавливает состояние LED-диодов прибора.
    ///     Подробнее см. документацию на протокол обмена.
    /// </summary>
    public void SetLedState(byte stateLed, bool stateBacklight)
    {
        Realizer.SetLedState(stateLed, stateBacklight);
    }

    public UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
    {
        // The uncertainty comes from the MIC2501-specific rule, whatever instance calls it.
        return UncertaintyOfMeasurement.UncertaintyMIC2501(measurementValue, measurementFunction);
    }

    /// <summary>
    /// Получить адрес памяти времени запуска калибровочных коэффициентов.
    /// </summary>
    public ushort GetCalibrationTimeStartAddress()
    {
        // The calibration time is stored at 150, past the last coefficient (B_CHARGING at 124 to
        // 128). Moving it into 0 to 127 would overlap the coefficients.
        return 150;
    }
    
    /// <summary>
    /// Проверить коммуникации после обновления выполнен
    /// </summary>
    /// <returns>Всегда true</returns>
    public bool CheckCommunicationAfterUpgrade()
    {
        // No check is made after an upgrade; this always returns true.
        return true;
    }

    /// <summary>
    /// Время задержки до начала обновления прибора
    /// </summary>
    public int GetTimeToDelayStartAfterUpdate()
    {
        // The upgrade timing and key values are shared with the PAT86 family through
        // Pat86UpgradeConsts. Changing them there affects this device too.
        return Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;
    }

    /// <summary>
    /// Получить время начала обновления
    /// </summary>
    public int GetTimeToStartAfterUpdate()
    {
        return Pat86UpgradeConsts.GetTimeToStartAfterUpdate;
    }

    /// <summary>
    /// Получить ключ RC4
    /// </summary>
    public byte[] GetUpgradeKeyValueRC4()
    {
        return Pat86UpgradeConsts.GetConstKeyValueRC4;
    }

    /// <summary>
    /// Получить rc4Index
    /// </summary>
    public int GetUpgradeRC4IndexRandomValue1()
    {
        return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
    }

    /// <summary>
    /// Получить rc4Index
    /// </summary>
    public int GetUpgradeRC4IndexRandomValue2()
    {
        return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
    }

    /// <summary>
    /// Получить ключ XOR
    /// </summary>
    public byte[] GetUpgradeKeyXor()
    {
        return Pat86UpgradeConsts.GetConstKeyXor;
    }

    public byte GetFlashContentCharDefaultValue()
    {
        return Pat86UpgradeConsts.GetFlashContentCharDefaultValue;
    }

    /// <summary>
    /// Получить значение 0x0A
    /// </summary>
    public byte GetFlashContentCharLF()
    {
        return Pat86UpgradeConsts.GetFlashContentCharLF;
    }

    /// <summary>
    /// Получить значение 0x0D
    /// </summary>
    public byte GetFlashContentCharCR()
    {
        return Pat86UpgradeConsts.GetFlashContentCharCR;
    }

    /// <summary>
    /// The start and end positions bound the firmware region and come from the same shared
    /// constants.
    /// </summary>
    public uint GetFirmwarePositionStart()
    {
        return Pat86UpgradeConsts.GetFirmwarePositionStart;
    }

    public uint GetFirmwarePositionEnd()
    {
        return Pat86UpgradeConsts.GetFirmwarePositionEnd;
    }

    /// <summary>
    /// Получить длину пакета обновления
    /// </summary>
    public ushort GetUpgradePacketLength()
    {
        return Pat86UpgradeConsts.GetUpgradePacketLength;
    }

    /// <summary>
    /// Получить значение имени файла с обновлением
    /// </summary>
    /// <param name="deviceTypes">не используется для этого прибора</param>
    /// <returns>"MIC-2501_MB_Firmware.hex"</returns>
    public string GetFirmwareFileName(string deviceTypes)
    {
        // The file name is fixed; deviceTypes is ignored.
        return "MIC-2501_MB_Firmware.hex";
    }

    public FirmwareVerificationType GetFirmwareVerificationType()
    {
        // No firmware verification is requested for this device.
        return FirmwareVerificationType.No;
    }

    /// <summary>
    /// Получить имя устройства
    /// </summary>
    /// <returns>Список имен устройств</returns>
    public List<string> GetDeviceName()
    {
        // Both names are listed, so either one matches this device type.
        return new List<string> { "MIC-2501", "TM-2501" };
    }

    /// <summary>
    /// Получить список типов устройств
    /// </summary>
    public List<string> GetDeviceTypes()
    {
        // The list is empty, matching the unused deviceTypes argument of GetFirmwareFileName.
        return [];
    }
}
