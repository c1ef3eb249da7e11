/*
 * Concrete product that binds MIC2ObvoLixPattern to MIC2ObvoLixSerialController, reports system id
 * 39 and answers uncertainty queries through UncertaintyMIC2ObvoLix. MICRS inherits all of this
 * and changes only the display name.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC2ObvoLix
{
    [ComponentDataStoragePlace("MIC2ObvoLix")]
    public class MIC2ObvoLix : MIC2ObvoLixPattern<MIC2ObvoLixSerialController>, IUncertaintyOfMeasurement
    {
        /// <summary>
        /// MICRS485 returns the same 39.
        /// </summary>
        public override int DeviceSystemId => 39;

        public override string Name => Resources.MIC2ObvoLix;

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMIC2ObvoLix(measurmentValue, measurementFunction);
        }
    }
}
