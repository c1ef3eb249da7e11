/*
 * Defines the MMR650 meter as an MMR650Pattern product driven by MMR650SerialController,
 * identified by system id 51.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.Others.MMR650.MMR650;

[ComponentDataStoragePlace("MMR650")]
public class MMR650 : MMR650Pattern<MMR650SerialController>, IUncertaintyOfMeasurement
{
    public override int DeviceSystemId => 51;
    public override string Name => Resources.MMR650;

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // This uncertainty routine is shared with the MMR6500 product, which calls the same
        // method.
        return UncertaintyOfMeasurement.UncertaintyMMR650(measurmentValue, measurementFunction);
    }
}
