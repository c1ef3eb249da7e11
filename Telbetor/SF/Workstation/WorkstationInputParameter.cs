/*
 * Holds one named input parameter that can carry a number, a text or both, plus a description.
 * WorkstationInputParametersSet treats NaN together with empty text as no value.
 */
namespace Telbetor.SF.Workstation
{
    public class WorkstationInputParameter
    {

        public WorkstationInputParameter()
        {
            ParameterName = string.Empty;
            Description = string.Empty;
            ParameterTextValue = string.Empty;
            ParameterNumericValue = double.NaN;
        }

        public string ParameterName { get; set; }
        public double ParameterNumericValue { get; set; }
        public string ParameterTextValue { get; set; }
        public string Description { get; set; }
    }
}
