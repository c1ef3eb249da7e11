/*
 * Declares the MRU120 as a product on MRU120SerialController with system id 30, storage key
 * "MRU120Offline" and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU120
{
    [ComponentDataStoragePlace("MRU120Offline")]
    public class MRU120 : Product<MRU120SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 30;
        public override string Name => Resources.MRU120;

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IUncertaintyOfMeasurement
        /// reference; both arguments go unchanged to the MRU120 calculation.
        /// </summary>
        UncertaintyOfMeasurementResult IUncertaintyOfMeasurement.Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU120(measurmentValue, measurementFunction);
        }
    }
}
