/*
 * Reads a ramp flash test frame. The frame is a 14-byte header, current and total time, optionally
 * the upper and lower limits when FrameLengthFull, and then nine readings: Uiso, Ihv, Ubreakdown,
 * Ibreakdown, I1, I2, I3, Ic, Ir. The value constructor assigns header, timing, limits and
 * parameter directly without reading a frame, leaving every reading empty. The display shows seven
 * readings, omitting the breakdown pair and time. AddEmcMeasureResults adds nothing.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Containers.Emc;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class FlashTestRampMeasure : MeasurePrototypeTimeLimit
    {
        #region fields

        /// <summary>
        /// Declared in a different order from the frame, so use the constructor, not this list, as
        /// the layout.
        /// </summary>
        public DeciPat Uiso { get; set; } = new DeciPat();
        public DeciPat Ihv { get; set; } = new DeciPat();
        public DeciPat Ibreakdown { get; set; } = new DeciPat();
        public DeciPat Ic { get; set; } = new DeciPat();
        public DeciPat Ir { get; set; } = new DeciPat();
        public DeciPat Ubreakdown { get; set; } = new DeciPat();
        public DeciPat I1 { get; set; } = new DeciPat();
        public DeciPat I2 { get; set; } = new DeciPat();
        public DeciPat I3 { get; set; } = new DeciPat();
        #endregion

        #region constructor
        /// <summary>
        /// Passes null to the base and reads nothing. The nine readings keep their empty defaults.
        /// </summary>
        public FlashTestRampMeasure(MeasureType measureType, ulong flagsGlobal, ulong flagsType, uint results, ushort timeCurrent, ushort timeTotal,
            DeciPat limitSetledUp, DeciPat limitSetledDown, DeciPat parameterSetled) : base(null)
        {
            MeasureType = measureType;
            FlagsGlobal = flagsGlobal;
            FlagsType = flagsType;
            Results = results;
            TimeCurrent = timeCurrent;
            TimeTotal = timeTotal;
            LimitSetledUp = limitSetledUp;
            LimitSetledDown = limitSetledDown;
            // ParameterSetlled is assigned only by this constructor. The frame constructor never
            // sets it.
            ParameterSetlled = parameterSetled;
        }

        public FlashTestRampMeasure(byte[] frame) : base(frame)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);

            // Moves back to the start. Without this the reader sits at the end of the stream after
            // the write.
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();

            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();
            // Only a full frame has the two limit readings, 12 bytes that shift every later
            // reading.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                // A short frame has no limits, so both are set to an empty DeciPat.
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }

            Uiso = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ihv = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ubreakdown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ibreakdown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));

            // I1, I2 and I3 come after the breakdown pair and before Ic and Ir.
            I1 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            I2 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            I3 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ic = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ir = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        #endregion

        #region protyped functions
        /// <summary>
        /// Header 14 + times 4 + nine readings × 6 = 72. A full frame with limits is 84.
        /// </summary>
        public override int FrameShortLength => 72;
        /// <summary>
        /// The seven values pair by index with the seven names.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Uiso, Ihv, I1, I2, I3, Ic, Ir };
        public override List<string> MeasuresNamesToShow => new List<string>() { "Uiso", "Ihv", "I1", "I2", "I3", "Ic", "Ir" };

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Adds nothing and does not call AddResult.
            return;
        }
        #endregion
    }
}
