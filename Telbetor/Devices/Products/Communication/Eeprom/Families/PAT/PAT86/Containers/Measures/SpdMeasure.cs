/*
 * Decodes an Spd measure frame of 90 or 30 bytes. A full frame holds the header, the two limits
 * and the UcAc and UcDc values. A short frame omits the limits, so both get a default DeciPat and
 * the values follow the header directly. As a Fast prototype, it has no time values.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class SpdMeasure : MeasurePrototypeFast
    {
        public SpdMeasure(byte[] frame) : base(frame)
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

            // FrameLengthFull picks the layout: at 90 bytes the limits are read before the values,
            // and at 30 bytes they are skipped, so UcAc is read from the right offset.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }
            UcAc = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            UcDc = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 30;


        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { UcAc, UcDc };

        public override List<string> MeasuresNamesToShow => new List<string>() { "UcAc", "UcDc" };

        /// <summary>
        /// Overridden as plain properties because the inherited versions throw on set, which would
        /// break the assignments in the constructor.
        /// </summary>
        public override DeciPat LimitSetledUp { get; protected set; }

        public override DeciPat LimitSetledDown { get; protected set; }

        public DeciPat UcAc { get; private set; }

        public DeciPat UcDc { get; private set; }


        /// <summary>
        /// Adds nothing to the lists and does not call measures.AddResult.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {

        }
    }
}
