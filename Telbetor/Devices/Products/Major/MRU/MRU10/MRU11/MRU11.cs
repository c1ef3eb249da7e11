/*
 * Describes the device with system id 64 as an MRU10Pattern variant bound to
 * MRU11SerialController, whose extra COEFF_U_SES offsets set it apart from MRU10. Uncertainty is
 * computed by passing the value and measurement function to
 * UncertaintyOfMeasurement.UncertaintyMRU11.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MRU.MRU10.MRU11
{
    [ComponentDataStoragePlace(nameof(MRU11))]
    public class MRU11 : MRU10Pattern<MRU11SerialController>,
IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 64;

        public override string Name => Resources.MRU11;

        public UncertaintyOfMeasurementResult Uncertainty(
            double measurmentValue,
            Telbetor.Devices.Measurments.Enums.MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU11(measurmentValue, measurementFunction);
        }
    }
}
