/*
 * Holds one named pattern parameter, numeric (real, reference, uncertainty) or text, with who
 * inserted it and when.
 */
using System;

namespace Telbetor.SF.CommonPrototypes
{
    public class DevicePatternParameter
    {
        public DevicePatternParameter()
        {
            PatternId = -1;
            ParameterName = String.Empty;
            ParameterInsertUsername = String.Empty;
            ParameterInsertDate = DateTime.MinValue;
            // These nullable values start as Double.NaN, not null, so HasValue is true on a fresh
            // instance and an unset value shows only as NaN.
            NumericRealValue = Double.NaN;
            NumericReferenceValue = Double.NaN;
            NumericUncertanityValue = Double.NaN;
            TextValue = String.Empty;
        }

        public int PatternId { get; set; }
        public String ParameterName { get; set; }
        public String ParameterInsertUsername { get; set; }
        public DateTime ParameterInsertDate { get; set; }
        public Double? NumericRealValue { get; set; }
        public Double? NumericReferenceValue { get; set; }
        public Double? NumericUncertanityValue { get; set; }
        public String TextValue { get; set; }
    }
}
