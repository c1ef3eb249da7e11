/*
 * Defines MIC5050, system id 27. It uses the MIC10k1 communication and frame builder, sends
 * calibration entry to its Realizer and computes uncertainty with the MIC5050 formula.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;
using Telbetor.Devices.Products.Major.MIC.MIC5010;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5050;

[ComponentDataStoragePlace("MIC5050")]
public class MIC5050 : MIC5010Pattern<MIC5050SerialController, MIC10k1SerialPortCommunication<MIC10k1FrameBuilder>, MIC10k1FrameBuilder>
{
    public override int DeviceSystemId => 27;

    public override string Name => Resources.MIC5050;

    /// <summary>
    /// Overrides the pattern so that calibration entry is sent to the device through the Realizer.
    /// </summary>
    public override void EnterCalibration() => Realizer.EnterCalibration();

    public override UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue,
        MeasurementFunction measurementFunction
    ) => UncertaintyOfMeasurement.UncertaintyMIC5050(measurmentValue, measurementFunction);
}
