/*
 * Parses an insulation monitoring frame into a time header, two limits, four readings and the
 * start parameter, and exposes them for display only. The display list pairs six values with six
 * labels by index, with the base time fifth and the start parameter last. The logging override
 * does nothing.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Insulation monitoring result.
    /// </summary>
    public class ImdMeasure : MeasurePrototypeTimeLimit
    {
        #region constructor
        public ImdMeasure(byte[] frame) : base(frame)
        {
            // Layout: an 18-byte header, two limits, then five readings, with ParameterSetlled
            // last. That totals 60 bytes. FrameShortLength is 36, but the limits are read
            // unconditionally.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // Rewinding after the write is needed because the writer leaves the shared stream at
            // its end, where every read would fail.
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            // Offsets: the limits are at 18 and 24, Rx at 30, Ix at 36, TimeLx at 42, ULxPe at 48
            // and ParameterSetlled at 54.
            LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Rx = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Ix = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            TimeLx = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            ULxPe = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            // Here the inherited ParameterSetlled comes from the frame. The flash tests instead
            // set it from a constructor argument.
            ParameterSetlled = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        #endregion

        #region prototype functions
        /// <summary>
        /// The constructor's reads do not consult this value, so a frame of 36 bytes would still
        /// leave later reads short.
        /// </summary>
        public override int FrameShortLength => 36;
        /// <summary>
        /// Six values and six labels are matched by position. A new reading must go in at the same
        /// index in both lists.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { Rx, Ix, TimeLx, ULxPe, Time, ParameterSetlled };
        /// <summary>
        /// "R/I Start" labels ParameterSetlled, and "TimeStep" labels Time.
        /// </summary>
        public override List<string> MeasuresNamesToShow => new List<string>() { "Rx", "Ix", "TimeLx", "ULxPe", "TimeStep", "R/I Start" };
        public DeciPat TimeLx { get; private set; }
        public DeciPat Rx { get; private set; }
        public DeciPat Ix { get; private set; }
        public DeciPat ULxPe { get; private set; }

        /// <summary>
        /// Empty, so insulation monitoring results never reach the log.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            
        }
        #endregion
    }
}
