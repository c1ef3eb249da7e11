/*
 * Defines the MMR640 meter as an MMR650Pattern product driven by MMR640SerialController,
 * identified by system id 76, whose measurement uncertainty comes from the MMR640-specific routine
 * in UncertaintyOfMeasurement.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.Others.MMR650.MMR640;

[ComponentDataStoragePlace("MMR640")]
public class MMR640 : MMR650Pattern<MMR640SerialController>, IUncertaintyOfMeasurement
{
    public override string Name => Resources.MMR640;
    public override int DeviceSystemId => 76;

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        return UncertaintyOfMeasurement.UncertaintyMMR640(measurmentValue, measurementFunction);
    }
}
