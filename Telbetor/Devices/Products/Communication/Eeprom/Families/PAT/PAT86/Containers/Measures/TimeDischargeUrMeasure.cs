/*
 * Reads a 90-byte discharge-time frame into the shared header fields and three values, then lists
 * those values for display or appends them to caller-supplied EMC result lists. The base
 * constructor runs first and rejects every length other than 90, so none of the reads below can
 * run short. The reads must stay in this order because each one advances the same stream position.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Decodes a discharge-time frame. Three values follow the 30-byte header.
    /// </summary>
    public class TimeDischargeUrMeasure : MeasurePrototypeTimeLimit
    {
        public TimeDischargeUrMeasure(byte[] frame) : base(frame)
        {
            MemoryStream ms_frame = new MemoryStream();
            BinaryReader br_frame = new BinaryReader(ms_frame);

            BinaryWriter bw_frame = new BinaryWriter(ms_frame);

            bw_frame.Write(frame);
            // Writing left the position at the end of the copied frame. Rewinding to 0 makes the
            // reader start at byte 0 instead of throwing EndOfStreamException on the first read.
            ms_frame.Position = 0;

            MeasureType = (MeasureType)br_frame.ReadUInt16();
            FlagsGlobal = br_frame.ReadUInt32();
            FlagsType = br_frame.ReadUInt32();
            Results = br_frame.ReadUInt32();
            TimeCurrent = br_frame.ReadUInt16();
            TimeTotal = br_frame.ReadUInt16();
            LimitSetledUp = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));

            // Tdisch, Upeak and Ur are read from bytes 30, 36 and 42, ending at byte 48.
            Tdisch = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            Upeak = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            Ur = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 90;

        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Tdisch, Upeak, Ur };

        public override List<string> MeasuresNamesToShow => new List<string>() { "tdisch", "Upeak", "Ur" };

        public DeciPat Upeak { get; private set; }
        public DeciPat Ur { get; private set; }
        public DeciPat Tdisch { get; private set; }

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Values, their texts and names are appended here.
            results.Add(Tdisch.Value);
            results.Add(Upeak.Value);
            results.Add(Ur.Value);

            // The texts are taken from DeciPat.ToString rather than TextValue.
            resultsText.Add(Tdisch.ToString());
            resultsText.Add(Upeak.ToString());
            resultsText.Add(Ur.ToString());

            // These names must stay in the same order as the values above.
            measureNames.Add("tdisch");
            measureNames.Add("Upeak");
            measureNames.Add("Ur");

            // Entries are appended to the caller's lists without clearing them first, so anything
            // already in those lists is passed on to AddResult too, stamped with the current local
            // time.
            measures.AddResult(results, resultsText, measureNames, DateTime.Now);
        }
    }
}
