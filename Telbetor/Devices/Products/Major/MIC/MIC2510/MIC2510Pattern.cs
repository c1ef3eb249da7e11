using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510;

namespace Telbetor.Devices.Products.Major.MIC.MIC2510;

/// <summary>
/// Базовый класс для прибора MIC2510 и его производной
/// </summary>
public abstract class MIC2510Pattern<TSerialController> : EepromProductPattern<TSerialController,
        MIC2510SerialPortCommunication<MIC2510FrameBuilder>, MIC2510FrameBuilder>, ISwitchHVOff, IVoltageNoScaleMeasure,
    ICheckMeasure, IHVSetVoltageCurrentCalibration, IResetDiagnosticTimers
    where TSerialController : MIC2510PatternSerialController, new()
{
    /// <summary>
    /// Every member below forwards to Realizer with no checks. Channel numbers and voltages go to
    /// the device unchanged.
    /// </summary>
    public void SwitchHVOff()
    {
        Realizer.SwitchHvOff();
    }

    public void VoltageNoScaleMeasure(byte channel, out float value)
    {
        Realizer.VoltageNoScaleMeasure(channel, out value);
    }

    public void CheckMeasure(byte channel, out float value)
    {
        Realizer.CheckMeasure(channel, out value);
    }

    /// <summary>
    /// Current and voltage high-voltage calibration are separate calls here. MIC2501 uses a single
    /// combined call instead.
    /// </summary>
    public void HVSetCurrentCalibration(ushort HV_Voltage)
    {
        Realizer.HVSetCurrentCalibration(HV_Voltage);
    }

    public void HVSetVoltageCalibration(ushort hvVoltage)
    {
        Realizer.HVSetVoltageCalibration(hvVoltage);
    }

    public void ResetDiagnosticTimers()
    {
        Realizer.ResetDiagnosticTimers();
    }

    /// <summary>
    /// Войти в режим калибровки.
    /// Данный тип прибора не реализует метод.
    /// </summary>
    public override void EnterCalibration()
    {
    }

    /// <summary>
    /// Войти в пользовательский режим.
    /// Данный тип прибора не реализует метод.
    /// </summary>
    public override void EnterUserMode()
    {
    }

    /// <summary>
    /// Определить находится ли прибор в режиме калибровки.
    /// </summary>
    /// <returns>True если режим калибровки</returns>
    public override bool CheckCalibrationMode()
    {
        // The device counts as being in calibration mode whenever discovery succeeds. Because
        // EnterCalibration and EnterUserMode do nothing, this result does not depend on any mode
        // change.
        return ObtainDeviceDiscoveryParameters().OperationResult;
    }

    /// <summary>
    /// Определить находится ли прибор в режиме проверки.
    /// </summary>
    /// <returns>True если режим проверки</returns>
    public override bool CheckCheckingMode()
    {
        // Checking mode and calibration mode are treated as the same state.
        return CheckCalibrationMode();
    }
}
