/*
 * Defines the MZC304 product on the MPI502 pattern with its own controller, id 0x04 and name, and
 * replaces the uncertainty calculation with the MZC304-specific routine.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Major.Properties;



namespace Telbetor.Devices.Products.Major.MPI.MPI502.MZC304
{
    [ComponentDataStoragePlace("MZC304")]
    public class MZC304 : MPI502Pattern<MZC304SerialController>
    {
        public override int DeviceSystemId => 0x04;
        public override string Name => Resources.MZC304;
        /// <summary>
        /// The value and function pass through unchanged.
        /// </summary>
        public override UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMZC304(measurmentValue, measurementFunction);
        }
    }
}
