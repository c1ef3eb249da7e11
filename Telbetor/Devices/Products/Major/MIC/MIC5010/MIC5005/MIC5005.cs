/*
 * Defines MIC5005, system id 26. It uses the MIC5010 communication and frame builder and overrides
 * only its name, id and uncertainty formula.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5005;

[ComponentDataStoragePlace("MIC5005")]
public class MIC5005 : MIC5010Pattern<MIC5005SerialController, MIC5010SerialPortCommunication<MIC5010FrameBuilder>, MIC5010FrameBuilder>
{
    public override int DeviceSystemId => 26;

    public override string Name => Resources.MIC5005;

    /// <summary>
    /// Uses the MIC5005 uncertainty formula instead of the pattern's default.
    /// </summary>
    public override UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction) =>
        UncertaintyOfMeasurement.UncertaintyMIC5005(measurementValue, measurementFunction);
}
