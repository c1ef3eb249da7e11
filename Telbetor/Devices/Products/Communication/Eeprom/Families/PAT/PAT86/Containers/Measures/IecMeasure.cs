/*
 * Parses nothing itself and relies on the base constructor alone, and with both display lists
 * empty it shows no readings, while still declaring a short frame length of 90.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class IecMeasure : MeasurePrototypeFast
    {
        #region constructor
        public IecMeasure(byte[] frame) : base(frame) { }

        #endregion

        #region prototype properties
        public override int FrameShortLength => 90;

        /// <summary>
        /// Empty lists: no values or names are displayed for this measure.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>();

        public override List<string> MeasuresNamesToShow => new List<string>() ;

        #endregion
    }
}
