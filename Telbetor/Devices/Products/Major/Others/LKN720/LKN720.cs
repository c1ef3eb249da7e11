/*
 * LKN720 product on the EEPROM pattern. Entering calibration sends a UART calibration mode
 * request, and the mode checks pass when device discovery succeeds. Current measurement and
 * current source calibration calls forward to the controller, and voltage calibration reads ADC
 * channels.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.Others.LKN720;

[ComponentDataStoragePlace("LKN720")]
public class LKN720 : EepromProductPattern<LKN720SerialController,
    LKN720SerialPortCommunication<LKN720FrameBuilder>, LKN720FrameBuilder>, IMeasure, IVoltageCalibration
{
    #region Properties
    /// <inheritdoc />
    public override int DeviceSystemId => 53;

    /// <inheritdoc />
    public override string Name => Resources.LKN720;
    #endregion

    #region Methods

    /// <inheritdoc />
    public override void EnterCalibration()
    {
        // Calibration mode is entered by a request to the device over the UART; leaving it through
        // EnterUserMode sends nothing.
        Realizer.RequestEnterUartCalibrationMode();
    }

    /// <inheritdoc />
    public override void EnterUserMode()
    {
    }

    /// <inheritdoc />
    public override bool CheckCalibrationMode()
    {
        // Does not read the mode back; any successful discovery counts.
        return ObtainDeviceDiscoveryParameters().OperationResult;
    }

    /// <inheritdoc />
    public override bool CheckCheckingMode()
    {
        return CheckCalibrationMode();
    }
    #region IMeasure members

    public float EnterIntoCurrentMeasurmentMode(LevelEnum level)
    {
        return Realizer.RequestEnterIntoCurrentMeasurmentMode(level);
    }

    public float AdcChannel(ChannelAdcEnum channelAdc)
    {
        return Realizer.RequestAdcChannel(channelAdc);
    }

    public void StartCurrentSourceCalibrationSequence(ushort dacValue)
    {
        // The DAC value passes to the device unchanged. This class holds no state, so stopping the
        // sequence is a separate call.
        Realizer.RequestStartCurrentSourceCalibrationSequence(dacValue);
    }

    public void StopCurrentSourceCalibrationSequence()
    {
        Realizer.RequestStopCurrentSourceCalibrationSequence();
    }

    public float EnterIntoCurrentMeasurmentUIMode(LevelEnum level)
    {
        return Realizer.RequestEnterIntoCurrentMeasurmentUIMode(level);
    }

    public void StartCurrentSourceCalibrationUISequence(ushort dacValue)
    {
        Realizer.RequestStartCurrentSourceCalibrationUISequence(dacValue);
    }

    #endregion

    #region IVoltageCalibration members
    /// <summary>
    /// No preparation step, so readings can be taken directly.
    /// </summary>
    void IVoltageCalibration.PrepareVoltageCalibration()
    {
    }

    float IVoltageCalibration.GetVoltageMeasurement()
    {
        // Voltage calibration reads the mains voltage ADC channel, the same request that
        // AdcChannel exposes.
        return Realizer.RequestAdcChannel(ChannelAdcEnum.ADC_V_MAINS);
    }

    float IVoltageCalibration.GetBatteryVoltageBit()
    {
        // The battery reading comes from the battery voltage ADC channel.
        return Realizer.RequestAdcChannel(ChannelAdcEnum.ADC_V_BAT);
    }
    #endregion
    #endregion
}
