/*
 * Declares the LXP10B as a product whose controller type is LXP10BSerialController, with system id
 * 137, a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP10B
{
    [ComponentDataStoragePlace("LXP10B")]
    public class LXP10B : Product<LXP10BSerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 137;
        public override string Name => Resources.LXP10B;
        
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the LXP10B-specific calculation; no range or
            // validity checking happens here.
            return UncertaintyOfMeasurement.UncertaintyLXP10B(measurmentValue, measurementFunction);
        }
    }
}
