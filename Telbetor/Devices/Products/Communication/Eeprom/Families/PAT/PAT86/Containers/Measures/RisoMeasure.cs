/*
 * Decodes an insulation-resistance frame. After the 14-byte header come two 16-bit time counters,
 * the limits when FrameLengthFull holds, and then the resistance, voltage and current values. The
 * display lists add the inherited Time after these three values. AddEmcMeasureResults logs only
 * resistance and voltage before adding one row stamped with the current local time.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class RisoMeasure : MeasurePrototypeTimeLimit
    {
        public RisoMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // The time counters are read before the frame-size check, so both frame sizes carry
            // them at the same offset.
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                // In a short frame both limits share one default DeciPat instance, and RisoR
                // starts right after the time counters.
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }

            RisoR = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            RisoU = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            RisoI = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        public override int FrameShortLength => 36;
        /// <summary>
        /// Four values and four labels, with t last; the two lists must change together to stay
        /// aligned.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { RisoR, RisoU, RisoI, Time };
        public override List<string> MeasuresNamesToShow => new List<string>() { "RisoR", "RisoU", "RisoI", "t" };

        #region Resistance - R 

        public DeciPat RisoR { get; private set; }
        #endregion
        #region Voltage U

        public DeciPat RisoU { get; private set; }
        #endregion
        #region Current I

        public DeciPat RisoI { get; private set; }
        #endregion

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // RisoI is shown but not logged, so the row holds RisoR and then RisoU.
            results.Add(RisoR.Value);
            results.Add(RisoU.Value);

            resultsText.Add(RisoR.TextValue);
            resultsText.Add(RisoU.TextValue);

            measureNames.Add("RisoR");
            measureNames.Add("RisoU");


            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
    }
}
