/*
 * Product for MIC5 on the same pattern base as MIC2ObvoLix, with its own controller type, system
 * id 82 and uncertainty routine UncertaintyMIC5. All device commands come unchanged from
 * MIC2ObvoLixPattern.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC5
{
    [ComponentDataStoragePlace("MIC5")]
    public class MIC5 : MIC2ObvoLixPattern<MIC5SerialController>, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 82;

        public override string Name => Resources.MIC5;

        public UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMIC5(measurementValue, measurementFunction);
        }
    }
}
