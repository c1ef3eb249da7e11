/*
 * Decodes an Rpe measure frame into the common header, the time pair, the two limits and seven
 * values, and reports five of them as EMC results. Only 90-byte frames are accepted. The display
 * pairs RpeR with the elapsed Time.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class RpeMeasure : MeasurePrototypeTimeLimit
    {
        public RpeMeasure(byte[] frame) : base(frame)
        {
            MemoryStream ms_frame = new MemoryStream();
            BinaryReader br_frame = new BinaryReader(ms_frame);

            BinaryWriter bw_frame = new BinaryWriter(ms_frame);

            bw_frame.Write(frame);
            ms_frame.Position = 0;

            MeasureType = (MeasureType)br_frame.ReadUInt16();
            FlagsGlobal = br_frame.ReadUInt32();
            FlagsType = br_frame.ReadUInt32();
            Results = br_frame.ReadUInt32();
            TimeCurrent = br_frame.ReadUInt16();
            TimeTotal = br_frame.ReadUInt16();
            LimitSetledUp = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));

            RpeR = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            RpeUR = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            RpeI = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            RpeUI = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            RpePwm = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            // These 18 bytes are read and thrown away only to advance the reader, so the two
            // auto-zero values are taken from their place further on in the frame.
            br_frame.ReadBytes(18);
            Rpe200mAAutoZero = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            Rpe25AAutoZero = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 90;

        /// <summary>
        /// Values and names are index-aligned: RpeR goes with "RpeR" and Time goes with "t".
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { RpeR, Time};

        public override List<string> MeasuresNamesToShow => new List<string>() { "RpeR", "t" };

        public DeciPat RpeR { get; private set; }
        public DeciPat RpeUR { get; private set; }
        public DeciPat RpeI { get; private set; }
        public DeciPat RpeUI { get; private set; }
        public DeciPat RpePwm { get; private set; }
        public DeciPat Rpe200mAAutoZero { get; private set; }
        public DeciPat Rpe25AAutoZero { get; private set; }

        /// <summary>
        /// Appends to the caller's lists without clearing them, in the order R, I, UI, UR, Pwm,
        /// which differs from the frame order. The three lists stay index-aligned, so results[k],
        /// resultsText[k] and measureNames[k] describe one value. The filled lists are then passed
        /// to measures.AddResult with the local DateTime.Now. The auto-zero values are not
        /// reported.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            results.Add(RpeR.Value);
            results.Add(RpeI.Value);
            results.Add(RpeUI.Value);
            results.Add(RpeUR.Value);
            results.Add(RpePwm.Value);

            resultsText.Add(RpeR.TextValue);
            resultsText.Add(RpeI.TextValue);
            resultsText.Add(RpeUI.TextValue);
            resultsText.Add(RpeUR.TextValue);
            resultsText.Add(RpePwm.TextValue);

            measureNames.Add("RpeR");
            measureNames.Add("RpeI");
            measureNames.Add("RpeUI");
            measureNames.Add("RpeUR");
            measureNames.Add("RpePwm");

            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
    }
}
