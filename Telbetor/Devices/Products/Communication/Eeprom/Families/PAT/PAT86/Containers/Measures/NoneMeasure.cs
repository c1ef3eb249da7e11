/*
 * Stands for a frame with no values: the frame goes only to the fast base constructor, and both
 * display lists are empty. AddEmcMeasureResults leaves the caller's lists unchanged and adds no
 * row to EmcMeasureResults.
 */
using System.Collections.Generic;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class NoneMeasure : MeasurePrototypeFast
    {
        public NoneMeasure(byte[] frame) : base(frame) { }
        public override int FrameShortLength => 0;
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>();
        public override List<string> MeasuresNamesToShow => new List<string>();
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
        }
    }
}
