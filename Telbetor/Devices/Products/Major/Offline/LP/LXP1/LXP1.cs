/*
 * Declares the LXP1 as a product whose controller type is LXP1SerialController, with system id
 * 138, a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP1
{
    [ComponentDataStoragePlace("LXP1")]
    public class LXP1 : Product<LXP1SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 138;
        public override string Name => Resources.LXP1;

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the LXP1-specific calculation; no range or validity
            // checking happens here.
            return UncertaintyOfMeasurement.UncertaintyLXP1(measurmentValue, measurementFunction);
        }
    }
}
