/*
 * Declares the MRU21 as a product on MRU21SerialController with system id 25, storage key
 * "MRU21Offline" and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU21
{
    [ComponentDataStoragePlace("MRU21Offline")]
    public class MRU21 : Product<MRU21SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 25;
        public override string Name => Resources.MRU21;

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IUncertaintyOfMeasurement
        /// reference; both arguments go unchanged to the MRU21 calculation.
        /// </summary>
        UncertaintyOfMeasurementResult IUncertaintyOfMeasurement.Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU21(measurmentValue, measurementFunction);
        }
    }
}
