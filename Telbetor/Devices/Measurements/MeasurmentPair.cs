/*
 * Holds two measured values that start as NaN, so a value that was never set can be told apart
 * from a real 0.
 */
namespace Telbetor.Devices.Measurements
{
    public class MeasurmentPair
    {
        public MeasurmentPair()
        {
            MeasurementValue1 = double.NaN;
            MeasurementValue2 = double.NaN;
        }

        public double MeasurementValue1 { get; set; }

        public double MeasurementValue2 { get; set; }
    }
}
