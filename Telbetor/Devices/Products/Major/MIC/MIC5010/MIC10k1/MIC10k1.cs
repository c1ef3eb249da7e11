using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC10k1;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC10k1;

/// <summary>
/// MIC10k1 shares its communication types with MIC5050 and QuariRoMP10.
/// </summary>
[ComponentDataStoragePlace("MIC10k1")]
public class MIC10k1 : MIC5010Pattern<MIC10k1SerialController, MIC10k1SerialPortCommunication<MIC10k1FrameBuilder>, MIC10k1FrameBuilder>
{
    /// <summary>
    /// System id 22 is also used by QuariRoMP10, so the id alone cannot tell the two apart.
    /// </summary>
    public override int DeviceSystemId => 22;

    public override string Name => Resources.MIC10k1;

    public override void EnterCalibration() => Realizer.EnterCalibration();

    /// <summary>
    /// Uncertainty is computed with the MIC10k1 table.
    /// </summary>
    public override UncertaintyOfMeasurementResult Uncertainty(
        double measurmentValue,
        MeasurementFunction measurementFunction
    ) => UncertaintyOfMeasurement.UncertaintyMIC10k1(measurmentValue, measurementFunction);
}
