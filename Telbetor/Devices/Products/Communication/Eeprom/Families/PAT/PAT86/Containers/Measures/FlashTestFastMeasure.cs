/*
 * Reads a fast flash test frame. The frame holds a 14-byte header, the current and total time as
 * two ushorts, and then two limit readings, but only when the base reports FrameLengthFull. Six
 * readings follow in frame order: Uiso, Ihv, Ubreakdown, Ibreakdown, Ic and Ir. A second
 * constructor builds the measure from separate values and reads nothing. Only Uiso, Ihv, Ic, Ir
 * and the inherited Time are displayed, and AddEmcMeasureResults adds nothing to the EMC results.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Containers.Emc;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class FlashTestFastMeasure : MeasurePrototypeTimeLimit
    {
        #region fields

        /// <summary>
        /// All six are replaced by the frame constructor. The value constructor leaves them empty.
        /// </summary>
        public DeciPat Uiso { get; set; } = new DeciPat();
        public DeciPat Ihv { get; set; } = new DeciPat();
        public DeciPat Ic { get; set; } = new DeciPat();
        public DeciPat Ir { get; set; } = new DeciPat();
        public DeciPat Ibreakdown { get; set; } = new DeciPat();
        public DeciPat Ubreakdown { get; set; } = new DeciPat();
        #endregion

        #region constructor
        public FlashTestFastMeasure(byte[] frame) : base(frame)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // Rewinds after the write so that reading starts at the first byte.
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();

            // Adds 4 bytes after the 14-byte header, so the readings begin at offset 18.
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            // A full frame carries the upper and lower limits before the readings. Without them
            // the readings start directly at offset 18.
            if (FrameLengthFull)
            {
                LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
                LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            }
            else
            {
                // Both limits get an empty DeciPat when the frame has none.
                LimitSetledUp = LimitSetledDown = new DeciPat();
            }

            Uiso = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ihv = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            
            // In the frame the breakdown voltage comes before the breakdown current, the reverse
            // of the property order.
            Ubreakdown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ibreakdown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));

            Ic = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            // Short length: 18 + 6 × 6 = 54. A full frame adds 2 × 6 for the limits, giving 66.
            Ir = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }

        /// <summary>
        /// Sets header, timing, limits and ParameterSetlled directly. Passes null to the base and
        /// leaves the six readings empty.
        /// </summary>
        public FlashTestFastMeasure(MeasureType measureType, ulong flagsGlobal, ulong flagsType, uint results, ushort timeCurrent, ushort timeTotal,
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
            ParameterSetlled = parameterSetled;
        }
        #endregion

        #region protyped functions
        public override int FrameShortLength => 54;
        /// <summary>
        /// The five values pair by index with the five names, and the breakdown readings are not
        /// shown.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Uiso, Ihv, Ic, Ir, Time };
        public override List<string> MeasuresNamesToShow => new List<string>() { "Uiso", "Ihv", "Ic", "Ir", "t" };
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Returns without calling measures.AddResult, so this measure contributes no EMC row.
            return;
        }
        #endregion
    }
}
