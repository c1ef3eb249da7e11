/*
 * Declares the LXP2 as a product whose controller type is LXP2SerialController, with system id
 * 135, a localized name and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP2
{
    
    [ComponentDataStoragePlace("LXP2")]
    public class LXP2 : Product<LXP2SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 135;
        public override string Name => Resources.LXP2;
        
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the LXP2-specific calculation; no range or validity
            // checking happens here.
            return UncertaintyOfMeasurement.UncertaintyLXP2(measurmentValue, measurementFunction);
        }
    }
}
