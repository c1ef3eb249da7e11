/*
 * Describes the device with system id 63 as an MRU10Pattern variant bound to
 * MRU10SerialController. It adds only its display name and an uncertainty calculation that passes
 * the value and measurement function straight to UncertaintyOfMeasurement.UncertaintyMRU10.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MRU.MRU10.MRU10
{
    [ComponentDataStoragePlace(nameof(MRU10))]
    public class MRU10 : MRU10Pattern<MRU10SerialController>,
IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 63;

        public override string Name => Resources.MRU10;

        public UncertaintyOfMeasurementResult Uncertainty(
            double measurmentValue,
            Telbetor.Devices.Measurments.Enums.MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU10(measurmentValue, measurementFunction);
        }
    }
}
