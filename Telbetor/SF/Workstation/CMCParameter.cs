/*
 * Describes one criterion entry by issue number and measurement function. It has minimum and
 * maximum bounds for range, voltage and frequency, plus two factors, A and B.
 */
using Telbetor.Devices.Measurements.Enums;

namespace Telbetor.SF.Workstation
{
    public class CMCParameter
    {

        public CMCParameter()
        {
            // Issue number starts at 0 and the function at UnknownValue until they are assigned.
            IssueNumber = 0;
            MeasurementFunction = CMCMeasurementFunction.UnknownValue;
            // Every bound and factor starts as NaN. Test it with double.IsNaN, since NaN compares
            // unequal to everything, itself included.
            RangeMin = double.NaN;
            RangeMax = double.NaN;
            VoltageMin = double.NaN;
            VoltageMax = double.NaN;
            FrequencyMin = double.NaN;
            FrequencyMax = double.NaN;
            CMCFactorA = double.NaN;
            CMCFactorB = double.NaN;
        }

        public int IssueNumber { get; set; }
        public CMCMeasurementFunction MeasurementFunction { get; set; }
        public double RangeMin { get; set; }
        public double RangeMax { get; set; }
        public double FrequencyMin { get; set; }
        public double FrequencyMax { get; set; }
        public double VoltageMax { get; set; }
        public double VoltageMin { get; set; }
        public double CMCFactorA { get; set; }
        public double CMCFactorB { get; set; }
    }
}
