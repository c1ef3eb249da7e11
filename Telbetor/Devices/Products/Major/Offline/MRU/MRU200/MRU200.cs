/*
 * Declares the MRU200 as a product on MRU200SerialController with system id 29, storage key
 * "MRU200Offline" and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU200
{
    [ComponentDataStoragePlace("MRU200Offline")]
    public class MRU200 : Product<MRU200SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 29;
        public override string Name => Resources.MRU200;

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Public implementation, so callers need no interface cast; both arguments go
            // unchanged to the MRU200-specific calculation.
            return UncertaintyOfMeasurement.UncertaintyMRU200(measurmentValue, measurementFunction);
        }
    }
}
