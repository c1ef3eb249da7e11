/*
 * LKN2500 product on the EEPROM pattern that serves its own measurement and generator interface,
 * voltage and current calibration, and serial numbers, all through explicit interface members that
 * forward to the controller. Reading a measurement result, setting the gain and resetting the
 * system reach the communication object directly by casting the controller to its serial-port base
 * type; the other members use the controller's request methods. For current calibration,
 * PrepareCurrentCalibration sets gain and generator for a range, the two source methods switch the
 * transmitter on and off, and GetCurrentMeasurement reads the result. The class keeps no state
 * between these calls.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;
using Telbetor.Devices.Products.Major.Properties;
using System;

namespace Telbetor.Devices.Products.Major.Others.LKN2500;

[ComponentDataStoragePlace("LKN2500")]
public class LKN2500 : EepromProductPattern<LKN2500SerialController,
    LKN2500SerialPortCommunication<LKN2500FrameBuilder>, LKN2500FrameBuilder>, ILKN2500, IVoltageCalibration,
    ICurrentMeasCalibration, ISerialNumber
{

    #region Properties

    /// <inheritdoc />
    public override int DeviceSystemId => 88;

    double ILKN2500.GetMeasurementResult(GetResultEnum resultType)
    {
        // The cast needs the controller to derive from this serial-port controller with the
        // default settings type, or an InvalidCastException is thrown. The request then goes
        // straight to the communication object, skipping the controller's own request methods.
        return ((SerialPortDeviceController<LKN2500SerialPortCommunication<LKN2500FrameBuilder>, LKN2500FrameBuilder, SerialPortDeviceControllerSettings>)Realizer).SerialCommunication.requestGetMeasurementResult(resultType);
    }

    void ILKN2500.SetCurrentMeasurementGain(CurrentGainEnum currentMeasurementGain)
    {
        ((SerialPortDeviceController<LKN2500SerialPortCommunication<LKN2500FrameBuilder>, LKN2500FrameBuilder, SerialPortDeviceControllerSettings>)Realizer).SerialCommunication.requestSetCurrentMeasurementGain(currentMeasurementGain);
    }

    void ILKN2500.SetGenerator(GeneratorModeEnum mode, GeneratorSignalEnum signal, GeneratorPowerEnum power)
    {
        // Unlike the gain setter above, this goes through the controller's request method.
        Realizer.RequestSetGenerator(mode, signal, power);
    }

    /// <summary>
    /// Loads the coefficients held in device memory through the controller.
    /// </summary>
    void ILKN2500.LoadCoefficientsFromMemory() => Realizer.LoadCoefficients();

    void ILKN2500.UpdateMemory() => Realizer.UpdateMemory();

    void ILKN2500.SwitchGenerator(TransmittingEnum OnOff)
    {
        Realizer.RequestSwitchTransmitter(OnOff);
    }

    void ILKN2500.SystemReset()
    {
        ((SerialPortDeviceController<LKN2500SerialPortCommunication<LKN2500FrameBuilder>, LKN2500FrameBuilder, SerialPortDeviceControllerSettings>)Realizer).SerialCommunication.requestSystemReset();
    }

    /// <inheritdoc />
    public override string Name => Resources.LKN2500;
    #endregion

    #region Methods
    /// <inheritdoc />
    public override void EnterCalibration()
    {
    }

    /// <inheritdoc />
    public override void EnterUserMode()
    {
    }

    /// <inheritdoc />
    public override bool CheckCalibrationMode()
    {
        // Passes only if device discovery reports success.
        return ObtainDeviceDiscoveryParameters().OperationResult;
    }

    /// <inheritdoc />
    public override bool CheckCheckingMode()
    {
        return CheckCalibrationMode();
    }
    #endregion
    #region IVoltageCalibration members
    float IVoltageCalibration.GetVoltageMeasurement()
    {
        return Realizer.RequestGetVoltageResult();
    }

    /// <summary>
    /// Nothing is set up before a voltage reading.
    /// </summary>
    void IVoltageCalibration.PrepareVoltageCalibration()
    {

    }

    float IVoltageCalibration.GetBatteryVoltageBit()
    {
        throw new NotSupportedException();
    }
    #endregion

    #region ICurrentMeasCalibration members
    void ICurrentMeasCalibration.PrepareCurrentCalibration(int rangeNumber)
    {
        // Six ranges: 0 to 2 use the 8 kHz sine and 3 to 5 the 32 kHz sine. Within each group the
        // gain steps x1000, x100, x10, with galvanic mode and power level 3 throughout. Example:
        // range 4 sets gain x100, then the 32 kHz generator. In every case the gain is set before
        // the generator.
        switch (rangeNumber)
        {
            case 0:
                Realizer.RequestSetCurrentMeasurementGain(CurrentGainEnum.x1000);
                Realizer.RequestSetGenerator(GeneratorModeEnum.ModeGalvanic,
                    GeneratorSignalEnum.SignalSinus8kHz, GeneratorPowerEnum.PowerLevel3);
                break;
            case 1:
                Realizer.RequestSetCurrentMeasurementGain(CurrentGainEnum.x100);
                Realizer.RequestSetGenerator(GeneratorModeEnum.ModeGalvanic,
                    GeneratorSignalEnum.SignalSinus8kHz, GeneratorPowerEnum.PowerLevel3);
                break;
            case 2:
                Realizer.RequestSetCurrentMeasurementGain(CurrentGainEnum.x10);
                Realizer.RequestSetGenerator(GeneratorModeEnum.ModeGalvanic,
                    GeneratorSignalEnum.SignalSinus8kHz, GeneratorPowerEnum.PowerLevel3);
                break;
            case 3:
                Realizer.RequestSetCurrentMeasurementGain(CurrentGainEnum.x1000);
                Realizer.RequestSetGenerator(GeneratorModeEnum.ModeGalvanic,
                    GeneratorSignalEnum.SignalSinus32kHz, GeneratorPowerEnum.PowerLevel3);
                break;
            case 4:
                Realizer.RequestSetCurrentMeasurementGain(CurrentGainEnum.x100);
                Realizer.RequestSetGenerator(GeneratorModeEnum.ModeGalvanic,
                    GeneratorSignalEnum.SignalSinus32kHz, GeneratorPowerEnum.PowerLevel3);
                break;
            case 5:
                Realizer.RequestSetCurrentMeasurementGain(CurrentGainEnum.x10);
                Realizer.RequestSetGenerator(GeneratorModeEnum.ModeGalvanic,
                    GeneratorSignalEnum.SignalSinus32kHz, GeneratorPowerEnum.PowerLevel3);
                break;
            default:
                // Any range outside 0 to 5 throws before anything is sent to the device.
                throw new ArgumentOutOfRangeException($"rangeNumber {rangeNumber}");
        }
    }

    float ICurrentMeasCalibration.GetCurrentMeasurement(int pointNumber)
    {
        return Realizer.RequestGetCurrentResult();
    }

    void ICurrentMeasCalibration.TurnOnCurrentSource()
    {
        // The current source is the device transmitter, switched on here and off by
        // TurnOffCurrentSource.
        Realizer.RequestSwitchTransmitter(TransmittingEnum.ON);
    }

    void ICurrentMeasCalibration.TurnOffCurrentSource()
    {
        Realizer.RequestSwitchTransmitter(TransmittingEnum.OFF);
    }
    #endregion

    #region ISerialNumber members

    /// <inheritdoc />
    string ISerialNumber.GetSerialNumber()
    {
        // Explicit member, reachable only through an ISerialNumber reference.
        return Realizer.ObtainSerialNumber();
    }

    /// <inheritdoc />
    void ISerialNumber.SetSerialNumber(string serialNumber)
    {
        Realizer.SetSerialNumber(serialNumber);
    }

    #endregion
}
