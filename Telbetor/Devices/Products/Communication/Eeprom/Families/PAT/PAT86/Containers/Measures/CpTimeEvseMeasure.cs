/*
 * Reads a CP timing test frame into a measure object. The frame is a 14-byte header (type, global
 * flags, type flags, results) followed by five readings in this order: UL1N, UL2N, UL3N, NPe and
 * Frequency. The constructor copies the frame into a memory stream and reads it from the start, so
 * the order of the reads is the frame layout. The CP timing, duty, EVSE and state properties are
 * not read from the frame. SetMeasureFinish replaces the parsed result word with the Indefinable
 * flag.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class CpTimeEvseMeasure : MeasurePrototypeFast
    {
        #region fields

        /// <summary>
        /// UL1N through Frequency are replaced from the frame, and each starts as an empty DeciPat
        /// so none is null beforehand.
        /// </summary>
        public DeciPat UL1N { get; set; } = new DeciPat();
        public DeciPat UL2N { get; set; } = new DeciPat();
        public DeciPat UL3N { get; set; } = new DeciPat();
        public DeciPat NPe { get; set; } = new DeciPat();
        public DeciPat Frequency { get; set; } = new DeciPat();
        /// <summary>
        /// Toff through IEvse are never assigned in this class. They stay empty unless a caller
        /// sets them, yet they still appear in the display lists.
        /// </summary>
        public DeciPat Toff { get; set; } = new DeciPat();
        public DeciPat Ton { get; set; } = new DeciPat();
        public DeciPat CpPlus { get; set; } = new DeciPat();
        public DeciPat CpMinus { get; set; } = new DeciPat();
        public DeciPat Duty { get; set; } = new DeciPat();
        public DeciPat FEvse { get; set; } = new DeciPat();
        public DeciPat IEvse { get; set; } = new DeciPat();
        /// <summary>
        /// Not read from the frame, so it stays UNDEFINED unless it is set from outside.
        /// </summary>
        public Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.CpStateOptions CpState { get; set; } = Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.CpStateOptions.UNDEFINED;

        #endregion

        #region constructors

        public CpTimeEvseMeasure(byte[] frame) : base(frame)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // Rewinds after the write, because otherwise the first ReadUInt16 would start at the
            // end of the stream and throw EndOfStreamException.
            stream.Position = 0;

            // The header is 2 + 4 + 4 + 4 = 14 bytes, read little-endian by BinaryReader.
            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();

            UL1N = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UL2N = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            UL3N = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            NPe = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            Frequency = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        #endregion

        #region properties
        /// <summary>
        /// The 14-byte header and the five 6-byte mains readings: 14 + 30 = 44.
        /// </summary>
        public override int FrameShortLength => 44;

        /// <summary>
        /// Builds a new list on every access. Its 12 entries pair by index with
        /// MeasuresNamesToShow, so any change here must be mirrored there.
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { UL1N, UL2N, UL3N, NPe, Frequency, Toff, Ton, CpPlus, CpMinus, Duty, FEvse, IEvse };
        public override List<string> MeasuresNamesToShow => new List<string>() { "UL1N", "UL2N", "UL3N", "NPe", "f", "Toff", "Ton", "CpPlus", "CpMinus", "Duty", "FEvse", "IEvse"};

        #endregion

        #region methods
        public void SetMeasureFinish()
        {
            // Overwrites the whole result word, dropping any bits parsed from the frame.
            Results = (uint)ResultsFlags.Indefinable.Value;
            
        }
        #endregion
    }
}
