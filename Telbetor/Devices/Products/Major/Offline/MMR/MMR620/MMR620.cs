/*
 * Declares the MMR620 as a product whose controller type is MMR620SerialController, with system id
 * 104, a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MMR.MMR620
{
    [ComponentDataStoragePlace("MMR620")]
    public class MMR620 : Product<MMR620SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 104;
        public override string Name => Resources.MMR620;

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the MMR620-specific calculation; no range or
            // validity checking happens here.
            return UncertaintyOfMeasurement.UncertaintyMMR620(measurmentValue, measurementFunction);
        }
    }
}
