/*
 * Decodes a U measure frame of 90 or 26 bytes into the header, optional limits and the U and f
 * values, which are also the values shown. Although it is a TimeLimit prototype, its frame has no
 * time fields, so TimeCurrent and TimeTotal stay 0 and Time is built from 0.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class UMeasure : MeasurePrototypeTimeLimit
    {
        public UMeasure(byte[] frame) : base(frame)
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
            // A 90-byte frame carries the limits after the header. A 26-byte frame does not, so
            // both limits get a default DeciPat and U is read directly after the header.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }
            U = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            F = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 26;

        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { U, F };

        public override List<string> MeasuresNamesToShow => new List<string>() { "U", "f" };

        public DeciPat U { get; private set; }
        public DeciPat F { get; private set; }

        /// <summary>
        /// EMC results are not supported for this measure, and callers get NotSupportedException.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            throw new NotSupportedException();
        }
    }
}
