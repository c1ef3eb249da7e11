using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// This is an older layout for the same kind of measurement: six values after the 30-byte
    /// header, with U0 first.
    /// </summary>
    public class U0ObsoleteMeasure : MeasurePrototypeTimeLimit
    {
        /// <summary>
        /// base(frame) runs first, and because FrameShortLength equals FrameLength, only a 90-byte
        /// frame gets past it. A null frame passes that check, but BinaryWriter.Write then throws
        /// ArgumentNullException.
        /// </summary>
        public U0ObsoleteMeasure(byte[] frame) : base(frame)
        {
            MemoryStream ms_frame = new MemoryStream();
            BinaryReader br_frame = new BinaryReader(ms_frame);

            BinaryWriter bw_frame = new BinaryWriter(ms_frame);

            bw_frame.Write(frame);
            ms_frame.Position = 0;

            // The header is read little-endian. The 2 + 4 + 4 + 4 bytes bring the position to 14,
            // the two 16-bit timers bring it to 18, and the two limits bring it to 30.
            MeasureType = (MeasureType)br_frame.ReadUInt16();

            FlagsGlobal = br_frame.ReadUInt32();
            FlagsType = br_frame.ReadUInt32();
            Results = br_frame.ReadUInt32();
            TimeCurrent = br_frame.ReadUInt16();
            TimeTotal = br_frame.ReadUInt16();
            LimitSetledUp = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));

            // Six values read from byte 30 end at byte 66.
            U0 = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            Urms = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UpeakFast = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UpeakNorm = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            I = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            Pwm = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 90;

        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { U0, Urms };

        public override List<string> MeasuresNamesToShow => new List<string>() { "U0", "Urms" };

        public DeciPat U0 { get; private set; }
        public DeciPat Urms { get; private set; }
        public DeciPat UpeakFast { get; private set; }
        public DeciPat UpeakNorm { get; private set; }
        public DeciPat I { get; private set; }
        public DeciPat Pwm { get; private set; }


        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Each list gets four entries. Where n is a list's count on entry, Urms lands at index
            // n, UpeakFast at n+1, UpeakNorm at n+2 and Pwm at n+3.
            results.Add(Urms.Value);
            results.Add(UpeakFast.Value);
            results.Add(UpeakNorm.Value);
            results.Add(Pwm.Value);

            resultsText.Add(Urms.TextValue);
            resultsText.Add(UpeakFast.TextValue);
            resultsText.Add(UpeakNorm.TextValue);
            resultsText.Add(Pwm.TextValue);

            // The names are kept in step with the values and texts above.
            measureNames.Add("Urms");
            measureNames.Add("UpeakFast");
            measureNames.Add("UpeakNorm");
            measureNames.Add("Pwm");

            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
    }
}
