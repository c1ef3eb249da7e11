/*
 * Decodes a U0 measure frame into the common header, the time pair, two limits and nine DeciPat
 * values read in a fixed order. Only 90-byte frames are accepted. The display shows Urms and
 * Upeak, while AddEmcMeasureResults reports the current readings and Pwm instead.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class U0Measure : MeasurePrototypeTimeLimit
    {
        public U0Measure(byte[] frame) : base(frame)
        {
            // The frame is copied into a MemoryStream and rewound to 0. Each ReadBytes call
            // advances by DeciPat.FrameLength, so the order of the reads below is the frame layout
            // and must not be changed.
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

            Urms = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            Upeak = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UrmsCurrent = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UpeakFastCurrent = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UpeakNormCurrent = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            I = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            Pwm = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UrmsMax = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UpeakMax = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 90;

        /// <summary>
        /// Shown values and names are index-aligned; Time is not among them.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Urms, Upeak };

        public override List<string> MeasuresNamesToShow => new List<string>() { "Urms", "Upeak" };

        public DeciPat Urms { get; private set; }
        public DeciPat Upeak { get; private set; }
        public DeciPat UrmsCurrent { get; private set; }
        public DeciPat UpeakFastCurrent { get; private set; }
        public DeciPat UpeakNormCurrent { get; private set; }
        public DeciPat I { get; private set; }
        public DeciPat Pwm { get; private set; }
        public DeciPat UrmsMax { get; private set; }
        public DeciPat UpeakMax { get; private set; }

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            results.Add(UrmsCurrent.Value);
            results.Add(UpeakFastCurrent.Value);
            results.Add(UpeakNormCurrent.Value);
            results.Add(Pwm.Value);

            resultsText.Add(UrmsCurrent.TextValue);
            resultsText.Add(UpeakFastCurrent.TextValue);
            resultsText.Add(UpeakNormCurrent.TextValue);
            resultsText.Add(Pwm.TextValue);

            measureNames.Add("Urms");
            measureNames.Add("UpeakFast");
            measureNames.Add("UpeakNorm");
            measureNames.Add("Pwm");

            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
    }
}
