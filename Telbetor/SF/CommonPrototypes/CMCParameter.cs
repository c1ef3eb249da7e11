/*
 * Holds one record of measurement-function limits: range, frequency and voltage bounds, two
 * factors, an issue number and a comment, as plain settable properties with no checks between
 * them.
 */
using System;
using Telbetor.Devices.Measurements.Enums;

namespace Telbetor.SF.CommonPrototypes
{
    public class CMCParameter
    {
        /// <summary>
        /// A fresh instance has every bound and factor at 0.0 and IW01_CurrentAc as its function,
        /// so each min equals its max until callers set them.
        /// </summary>
        public CMCParameter()
        {
            this.IssueNumber = 0;
            this.MeasurementFunction = CMCMeasurementFunction.IW01_CurrentAc;
            this.RangeMax = 0.0;
            this.RangeMin = 0.0;
            this.FrequencyMax = 0.0;
            this.FrequencyMin = 0.0;
            this.VoltageMax = 0.0;
            this.VoltageMin = 0.0;
            this.CMCFactorA = 0.0;
            this.CMCFactorB = 0.0;
            this.Comment = String.Empty;
        }

        public int IssueNumber { get; set; }
        public CMCMeasurementFunction MeasurementFunction { get; set; }
        public double RangeMax { get; set; }
        public double RangeMin { get; set; }
        public double FrequencyMin { get; set; }
        public double FrequencyMax { get; set; }
        public double VoltageMin { get; set; }
        public double VoltageMax { get; set; }
        public double CMCFactorA { get; set; }
        public double CMCFactorB { get; set; }
        public String Comment { get; set; }
    }
}
