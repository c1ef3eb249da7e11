/*
 * Decodes a trip-current frame whose layout depends on two conditions. FrameLengthFull decides
 * whether the two limits are present. IsTAI, computed from MeasureType and flag tests, decides
 * whether a tAI value follows IA, so it must only be evaluated after the header has been read. The
 * display lists and AddEmcMeasureResults both follow IsTAI, so logging emits one value or two.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class RcdIAMeasure : MeasurePrototypeTimeLimit
    {
        public RcdIAMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // A short frame carries no limits, so both are set to one shared default DeciPat and
            // the reader moves straight on to IA.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }

            IA = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));

            // Example: a Prcd frame with the RcdtAI flag, or an RcdIa frame with RcdtAI_V2,
            // carries tAI. Otherwise TAI is not assigned here and is never read by the display
            // lists.
            if (IsTAI)
            {
                TAI = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
        }
        public override int FrameShortLength => 26;
        public override List<DeciPat> MeasuresValuesToShow => !IsTAI ? new List<DeciPat>() { IA } : new List<DeciPat>() { IA, TAI };
        public override List<string> MeasuresNamesToShow => !IsTAI ? new List<string>() { "IA" } : new List<string>() { "IA", "tAI" };

        /// <summary>
        /// This frame stores no time counters; reading TimeCurrent or TimeTotal throws
        /// ArgumentOutOfRangeException, so callers must not ask this measure for time.
        /// </summary>
        public override ushort TimeCurrent => throw new ArgumentOutOfRangeException();
        public override ushort TimeTotal => throw new ArgumentOutOfRangeException();

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as (RcdtAI flag and type Rcd, Prcd or
        /// RcdEvse) or (RcdtAI_V2 flag and type RcdIa).
        /// </summary>
        public bool IsTAI => (Is(MeasureFlagsType.RcdtAI) && (MeasureType == MeasureType.Rcd ||
            MeasureType == MeasureType.Prcd || MeasureType == MeasureType.RcdEvse)) ||
            Is(MeasureFlagsType.RcdtAI_V2) && MeasureType == MeasureType.RcdIa;

        #region Trip Current - IA 

        public DeciPat IA { get; private set; }

        #endregion
        #region tAI 

        public DeciPat TAI { get; private set; }

        #endregion

        /// <summary>
        /// Logs the trip current, and tAI when the frame carries it, as one row.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Zip pairs each value with its label, so IA, and tAI when present, are logged under
            // the names shown on screen. Both lists come from the same IsTAI check and so have
            // equal length.
            foreach (var (value, name) in MeasuresValuesToShow.Zip(MeasuresNamesToShow, (value, name) => (value, name)))
            {
                results.Add(value.Value);
                resultsText.Add(value.TextValue);
                measureNames.Add(name);
            }

            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
    }
}
