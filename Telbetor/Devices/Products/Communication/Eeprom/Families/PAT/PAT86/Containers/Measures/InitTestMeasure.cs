/*
 * Parses a self-test frame into a time header, limits and a fixed run of substitute current,
 * insulation and protective conductor readings, then logs all of them as a single row. Both
 * display lists are empty, so the object contributes only through the logging method. That method
 * reads every reading the constructor fills, so it relies on an object built from a complete
 * frame.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Self-test result. Its twelve readings are parsed but none are displayed.
    /// </summary>
    public class InitTestMeasure : MeasurePrototypeTimeLimit
    {
        #region constructor
        public InitTestMeasure(byte[] frame) : base(frame)
        {
            // The frame holds an 18-byte header, two limits and ten 6-byte readings, 90 bytes in
            // total. A shorter frame throws.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            stream.Position = 0;

            // MeasureType is reached through Enums here because this file does not import that
            // namespace.
            MeasureType = (Enums.MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();
            TimeCurrent = reader.ReadUInt16();
            TimeTotal = reader.ReadUInt16();

            // Offsets: the limits are at 18 and 24, then readings in 6-byte steps from 30.
            // IsubUDisconnected1 lands at 78 and RpeI10A at 84, ending at byte 90.
            LimitSetledUp = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IsubInternal47k = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IsubDisconnected1 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IsubDisconnected2 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            IL = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            RisoI = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            RisoU = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            RpeU = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            RpeI200mA = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            // IsubUDisconnected1 sits between RpeI200mA and RpeI10A in the frame, not next to the
            // other ISub readings.
            IsubUDisconnected1 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            RpeI10A = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));

        }
        #endregion

        #region prototype functions
        /// <summary>
        /// Equals the byte where the last read ends: 84 plus 6.
        /// </summary>
        public override int FrameShortLength => 90;

        /// <summary>
        /// Each access builds a new empty list, so any caller that displays readings gets nothing
        /// for this measure.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>();

        public override List<string> MeasuresNamesToShow => new List<string>();
        /// <summary>
        /// Private setters mean only the constructor assigns these. The declaration order here
        /// differs from frame order, which the constructor and the logging list both follow.
        /// </summary>
        public DeciPat IsubInternal47k { get; private set; }
        public DeciPat IsubDisconnected1 { get; private set; }
        public DeciPat IsubDisconnected2 { get; private set; }
        public DeciPat IsubUDisconnected1 { get; private set; }
        public DeciPat IL { get; private set; }
        public DeciPat RisoI { get; private set; }
        public DeciPat RisoU { get; private set; }
        public DeciPat RpeU { get; private set; }
        public DeciPat RpeI200mA { get; private set; }
        public DeciPat RpeI10A { get; private set; }

        /// <summary>
        /// Logs the ten self-test readings as one row, in frame order.
        /// </summary>
        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // Each reading is paired with its own property name through nameof. Renaming a
            // property therefore renames its log label, and value and label cannot drift apart the
            // way parallel Add calls can.
            var readings = new List<(DeciPat Value, string Name)>
            {
                (IsubInternal47k, nameof(IsubInternal47k)), (IsubDisconnected1, nameof(IsubDisconnected1)),
                (IsubDisconnected2, nameof(IsubDisconnected2)), (IL, nameof(IL)), (RisoI, nameof(RisoI)),
                (RisoU, nameof(RisoU)), (RpeU, nameof(RpeU)), (RpeI200mA, nameof(RpeI200mA)),
                (IsubUDisconnected1, nameof(IsubUDisconnected1)), (RpeI10A, nameof(RpeI10A)),
            };
            // Each pass appends one entry to all three lists, keeping them index-aligned. Ten
            // entries are added after whatever the caller already supplied.
            foreach (var reading in readings)
            {
                results.Add(reading.Value.Value);
                resultsText.Add(reading.Value.TextValue);
                measureNames.Add(reading.Name);
            }

            // The lists, now extended, go to AddResult as one row stamped with the local time at
            // logging.
            measures.AddResult(results, resultsText, measureNames, System.DateTime.Now);
        }
        #endregion
    }
}
