/*
 * Decodes a continuity-resistance frame whose field order differs between frame sizes. A full
 * frame holds both limits, then Rbeep, Rcont, RcontPlus, RcontMinus and RcontAutozero. A short
 * frame starts with one value used as both Rcont and Rbeep, followed by RcontPlus and RcontMinus,
 * and does not assign the limits or RcontAutozero. The display lists show Rcont with its plus and
 * minus parts, while AddEmcMeasureResults logs the plus, minus and beep values.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class RcontRbeepMeasure : MeasurePrototypeLimit
    {
        public RcontRbeepMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // In full frames Rbeep comes before Rcont; swapping these two reads would exchange
            // their values.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                Rbeep = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                Rcont = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                RcontPlus = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                RcontMinus = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                RcontAutozero = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                // Chained assignment makes Rcont and Rbeep the same DeciPat object, so in a short
                // frame logging Rbeep reports the Rcont reading.
                Rcont = Rbeep = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                RcontPlus = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                RcontMinus = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
        }
        public override int FrameShortLength => 32;
        /// <summary>
        /// Rcont is displayed but not logged; the logged set uses Rbeep in its place.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Rcont, RcontPlus, RcontMinus };
        public override List<string> MeasuresNamesToShow => new List<string>() { "Rcont", "Rcont+", "Rcont-" };

        #region Resistance below voltage 10 V rok - verdict k nudges written above and auto zero 


        public DeciPat RcontAutozero { get; private set; }

        #endregion
        #region Resitance R beep 


        public DeciPat Rbeep { get; private set; }

        #endregion
        #region Resistance positive-negative


        public DeciPat Rcont { get; private set; }

        #endregion
        #region Resistance positive 


        public DeciPat RcontPlus { get; private set; }

        #endregion
        #region Resistance negative


        public DeciPat RcontMinus { get; private set; }

        #endregion

        /// <summary>
        /// Only full frames set RcontAutozero, so it is added only when present; a short frame
        /// leaves it null.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            results.Add(RcontPlus.Value);
            results.Add(RcontMinus.Value);
            results.Add(Rbeep.Value);
            // The null test is repeated for each list so that the three lists keep equal length:
            // three entries for a short frame, four for a full one.
            if (RcontAutozero != null)
                results.Add(RcontAutozero.Value);

            resultsText.Add(RcontPlus.TextValue);
            resultsText.Add(RcontMinus.TextValue);
            resultsText.Add(Rbeep.TextValue);
            if (RcontAutozero != null)
                resultsText.Add(RcontAutozero.TextValue);

            measureNames.Add("RcontPlus");
            measureNames.Add("RcontMinus");
            measureNames.Add("Rbeep");
            if (RcontAutozero != null)
                measureNames.Add("RcontAutozero");

            // The row is stamped with the local time at the moment of logging, not a time taken
            // from the frame.
            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
    }
}
