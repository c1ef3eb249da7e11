/*
 * Decodes an RLN measure frame into the common header, current and total time, the two limits and
 * a single RLN value, which is also the only value shown. Only a 90-byte frame is accepted,
 * because FrameShortLength equals FrameLength.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class RLNMeasure : MeasurePrototypeTimeLimit
    {
        public RLNMeasure(byte[] frame) : base(frame)
        {
            // The frame is copied into a MemoryStream and rewound to 0 so the reader walks it
            // field by field from the header.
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
            RLN = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 90;

        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { RLN };

        public override List<string> MeasuresNamesToShow => new List<string>() { "RLN" };

        public DeciPat RLN { get; private set; }


        /// <summary>
        /// RLN does not support EMC results; callers get NotSupportedException and nothing is added
        /// to the lists.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            throw new NotSupportedException();
        }
    }
}
