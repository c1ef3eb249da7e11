using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Clamp current reading. It reuses the PowerMeasure frame parsing and shows only current and
    /// time.
    /// </summary>
    public class IClampsMeasure : PowerMeasure 
    {
        #region constructor
        public IClampsMeasure(byte[] frame) : base(frame) { }

        #endregion

        #region protyped functions
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { I, Time };
        public override List<string> MeasuresNamesToShow => new List<string>() { "I", "t" };
        
        #endregion
    }
}
