/*
 * Decodes an RCD reaction-time frame that holds one value, TA, read after the 14-byte header and,
 * in full frames only, the two limits. TA is the only entry in the display lists and the only
 * value AddEmcMeasureResults appends before it submits the row with the current local time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class RcdTAMeasure : MeasurePrototypeTimeLimit
    {
        public RcdTAMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            new BinaryWriter(stream).Write(frame);
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();

            // Short frames omit the limits, and both then point to the same default DeciPat, so
            // they are not null.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }
            TA = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        public override int FrameShortLength => 26;
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat> { TA };
        public override List<string> MeasuresNamesToShow => new List<string> { "TA" };
        /// <summary>
        /// These time getters throw ArgumentOutOfRangeException because this frame stores no time
        /// counters.
        /// </summary>
        public override ushort TimeCurrent => throw new ArgumentOutOfRangeException();
        public override ushort TimeTotal => throw new ArgumentOutOfRangeException();

        #region Reaction time - TA

        public DeciPat TA { get; private set; }

        #endregion

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            results.Add(TA.Value);
            resultsText.Add(TA.TextValue);
            measureNames.Add("TA");

            // The submitted row also includes any entries the caller put into the lists before
            // this call.
            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
    }
}
