/*
 * Declares the MRU11 as a product on MRU11SerialController with system id 64 and uncertainty
 * figures; its storage key is "MRU11Offline", not the bare class name.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU11.MRU10
{
    /// <summary>
    /// МРУ10 + МРУ11
    /// </summary>
    [ComponentDataStoragePlace("MRU11Offline")]
    public class MRU11 : Product<MRU11SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 64;
        public override string Name => Resources.MRU11;
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the MRU11-specific calculation; no range or
            // validity checking happens here.
            return UncertaintyOfMeasurement.UncertaintyMRU11(measurmentValue, measurementFunction);
        }
    }
}
