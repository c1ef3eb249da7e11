/*
 * Decodes a 90-byte voltage-test frame: the shared header with timers and limits, followed by one
 * voltage, U. The display pair is U and the elapsed time built from TimeCurrent, named "U" and "t"
 * at matching indices. EMC export is not available for this measure.
 */
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Decodes a frame with a single voltage value after the 30-byte header.
    /// </summary>
    public class VoltageTestMeasure : MeasurePrototypeTimeLimit
    {
        public VoltageTestMeasure(byte[] frame) : base(frame)
        {
            MemoryStream ms_frame = new MemoryStream();
            BinaryReader br_frame = new BinaryReader(ms_frame);

            BinaryWriter bw_frame = new BinaryWriter(ms_frame);

            bw_frame.Write(frame);
            // Rewinding is needed because the writer left the position after the last copied byte.
            // The reads then walk 14 header bytes, 4 timer bytes and 12 limit bytes before
            // reaching U.
            ms_frame.Position = 0;

            MeasureType = (MeasureType)br_frame.ReadUInt16();
            FlagsGlobal = br_frame.ReadUInt32();
            FlagsType = br_frame.ReadUInt32();
            Results = br_frame.ReadUInt32();
            TimeCurrent = br_frame.ReadUInt16();
            TimeTotal = br_frame.ReadUInt16();
            LimitSetledUp = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            LimitSetledDown = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
            // U occupies bytes 30..35.
            U = new DeciPat(br_frame.ReadBytes(DeciPat.FrameLength));
        }

        public override int FrameShortLength => 90;

        /// <summary>
        /// Time is derived from TimeCurrent, which this class reads from the frame.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { U, Time};

        public override List<string> MeasuresNamesToShow => new List<string>() { "U", "t" };

        public DeciPat U { get; private set; }

        public override void AddEmcMeasureResults(EmcMeasureResults measures, List<double> results, List<string> resultsText, List<string> measureNames)
        {
            // A caller exporting a list of measures has to leave this type out or catch
            // NotSupportedException. Nothing is appended to the lists before the throw.
            throw new NotSupportedException();
        }
    }
}
