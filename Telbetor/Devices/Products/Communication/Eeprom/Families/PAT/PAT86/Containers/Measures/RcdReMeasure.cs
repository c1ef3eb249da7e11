/*
 * Decodes an RCD earth-resistance frame. After the 14-byte header, the two limits appear only in
 * full frames, followed by Re and Ub. The display lists and AddEmcMeasureResults both expose those
 * two values in the same order; AddEmcMeasureResults appends them to the caller's lists and adds
 * one row stamped with the current local time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class RcdReMeasure : MeasurePrototypeTimeLimit
    {
        public RcdReMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            // In a short frame both limits share one default DeciPat instance, and Re starts right
            // after the header.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }

            Re = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ub = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        public override int FrameShortLength => 26;
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Re, Ub };
        public override List<string> MeasuresNamesToShow => new List<string>() { "Re", "Ub" };
        /// <summary>
        /// This frame stores no time counters, and both time getters throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override ushort TimeCurrent => throw new ArgumentOutOfRangeException();
        public override ushort TimeTotal => throw new ArgumentOutOfRangeException();

        #region Earth resistance - Re 

        public DeciPat Re { get; private set; }

        #endregion
        #region Fail voltage - Ub

        public DeciPat Ub { get; private set; }

        #endregion

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Logged values and names match the display lists, so in all three lists Re is at the
            // first appended position and Ub at the second.
            results.Add(Re.Value);
            results.Add(Ub.Value);

            resultsText.Add(Re.TextValue);
            resultsText.Add(Ub.TextValue);

            measureNames.Add("Re");
            measureNames.Add("Ub");

            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
    }
}
