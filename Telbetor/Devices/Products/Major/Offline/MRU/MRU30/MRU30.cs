/*
 * Declares the MRU30 as a product on MRU30SerialController with system id 49, storage key
 * "MRU30Offline" and uncertainty figures.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU30
{
    [ComponentDataStoragePlace("MRU30Offline")]
    public class MRU30 : Product<MRU30SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 49;
        public override string Name => Resources.MRU30;

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IUncertaintyOfMeasurement
        /// reference; both arguments go unchanged to the MRU30 calculation.
        /// </summary>
        UncertaintyOfMeasurementResult IUncertaintyOfMeasurement.Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU30(measurementValue, measurementFunction);
        }
    }
}
