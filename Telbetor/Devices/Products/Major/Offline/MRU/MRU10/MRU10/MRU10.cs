/*
 * Declares the MRU10 as a product on MRU10SerialController with system id 63 and uncertainty
 * figures; its storage key is "MRU10Offline", not the bare class name.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU10.MRU10
{
    /// <summary>
    /// МРУ10
    /// </summary>
    [ComponentDataStoragePlace("MRU10Offline")]
    public class MRU10 : Product<MRU10SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 63;
        public override string Name => Resources.MRU10;

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Both arguments pass unchanged to the MRU10-specific calculation; no range or
            // validity checking happens here.
            return UncertaintyOfMeasurement.UncertaintyMRU10(measurmentValue, measurementFunction);
        }
    }
}
