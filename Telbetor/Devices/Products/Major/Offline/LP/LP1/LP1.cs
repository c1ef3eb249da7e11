/*
 * Declares the LP1 as a product whose controller type is LP1SerialController, with system id 132,
 * a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.LP.LP1
{    
    [ComponentDataStoragePlace("LP1")]
    public class LP1 : Product<LP1SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 132;
        public override string Name => Resources.LP1;

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the LP1-specific calculation; no range or validity
            // checking happens here.
            return UncertaintyOfMeasurement.UncertaintyLP1(measurmentValue, measurementFunction);
        }
    }
}
