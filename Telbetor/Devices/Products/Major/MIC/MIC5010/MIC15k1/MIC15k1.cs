/*
 * Defines the MIC15k1 device class, system id 70. It forwards voltage-range selection, calibration
 * entry and the IWnz measurement to its Realizer, and it computes uncertainty with the MIC15k1
 * formula.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC15k1;

[ComponentDataStoragePlace("MIC15k1")]
public class MIC15k1 : MIC5010Pattern<MIC15k1SerialController, MIC15k1SerialPortCommunication<MIC15k1FrameBuilder>, MIC15k1FrameBuilder>,
    IWnz
{
    public override int DeviceSystemId => 70;

    public override string Name => Resources.MIC15k1;

    /// <summary>
    /// Overrides the pattern's version so that range selection reaches this device's Realizer.
    /// </summary>
    public override void SetMeasureVoltageRange(byte range) => Realizer.SetMeasureVoltageRange(range);

    public override void EnterCalibration() => Realizer.EnterCalibration();

    public override UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue,
        MeasurementFunction measurementFunction
    ) => UncertaintyOfMeasurement.UncertaintyMIC15k1(measurmentValue, measurementFunction);

    /// <summary>
    /// Implements IWnz by calling the Realizer's WznCalibration.
    /// </summary>
    public MakeMeasuresWnzResult MeasureWnz() => Realizer.WznCalibration();
}
