/*
 * Declares the LXP10A as a product whose controller type is LXP10ASerialController, with system id
 * 136, a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP10A
{
    [ComponentDataStoragePlace("LXP10A")]
    public class LXP10A : Product<LXP10ASerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 136;
        public override string Name => Resources.LXP10A;
       
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the LXP10A-specific calculation; no range or
            // validity checking happens here.
            return UncertaintyOfMeasurement.UncertaintyLXP10A(measurmentValue, measurementFunction);
        }
    }
}
