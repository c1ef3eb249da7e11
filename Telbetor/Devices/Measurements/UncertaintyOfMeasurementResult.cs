/*
 * Holds uncertainty figures for one measurement; the constructor sets four of them to NaN, while
 * IntrinsicError keeps the default 0.
 */
namespace Telbetor.Devices.Measurements
{
    public class UncertaintyOfMeasurementResult
    {
        public UncertaintyOfMeasurementResult()
        {
            SigmaWx = double.NaN;
            SigmaWw = double.NaN;
            Range = double.NaN;
            ResolutionOnRange = double.NaN;
        }

        public double SigmaWx { get; set; }

        public double SigmaWw { get; set; }

        public double Range { get; set; }

        public double ResolutionOnRange { get; set; }

        public double IntrinsicError { get; set; }
    }
}
