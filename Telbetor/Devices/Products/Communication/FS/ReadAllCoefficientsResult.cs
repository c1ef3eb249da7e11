/*
 * Collects the result of reading all coefficients: a 16-byte header that starts zero-filled,
 * coefficient groups, and report errors. Both lists start empty rather than null.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.FS
{
    public class ReadAllCoefficientsResult
    {
        public ReadAllCoefficientsResult()
        {
            Coefficients = new List<CoefficientGroup>();
            ReportErrors = new List<string>();
            FileHeader = new byte[16];
        }

        public byte[] FileHeader { get; set; }
        public List<CoefficientGroup> Coefficients { get; set; }
        public List<string> ReportErrors { get; set; }
    }
}
