/*
 * Declares the LP10B as a product whose controller type is LP10BSerialController, with system id
 * 134, a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.LP.LP10B
{    
    [ComponentDataStoragePlace("LP10B")]
    public class LP10B : Product<LP10BSerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 134;
        public override string Name => Resources.LP10B;
        
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the LP10B-specific calculation; no range or
            // validity checking happens here.
            return UncertaintyOfMeasurement.UncertaintyLP10B(measurmentValue, measurementFunction);
        }
    }
}
