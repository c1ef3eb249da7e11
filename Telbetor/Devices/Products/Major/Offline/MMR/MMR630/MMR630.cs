/*
 * Declares the MMR630 as a product whose controller type is MMR630SerialController, with system id
 * 105, a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MMR.MMR630
{
    [ComponentDataStoragePlace("MMR630")]
    public class MMR630 : Product<MMR630SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 105;
        public override string Name => Resources.MMR630;

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the MMR630-specific calculation; no range or
            // validity checking happens here.
            return UncertaintyOfMeasurement.UncertaintyMMR630(measurmentValue, measurementFunction);
        }
    }
}
