/*
 * Reads an EVSE error test frame: a 14-byte header of type, global flags, type flags and result
 * word, then the readings UL1N, UL2N, UL3N, NPe and Frequency, in that order. The frame is written
 * into a memory stream and read back from the start, so the read order defines the layout. TOff,
 * the CP values, duty, FEvse, IEvse and CpState are only ever set from outside. SetMeasureFinish
 * swaps the parsed result word for the Indefinable flag.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    public class ErrorsEvseMeasure : MeasurePrototypeFast
    {
        #region fields

        /// <summary>
        /// These five are replaced from the frame, and each starts empty so it is never null.
        /// </summary>
        public DeciPat UL1N { get; set; } = new DeciPat();
        public DeciPat UL2N { get; set; } = new DeciPat();
        public DeciPat UL3N { get; set; } = new DeciPat();
        public DeciPat NPe { get; set; } = new DeciPat();
        public DeciPat Frequency { get; set; } = new DeciPat();
        /// <summary>
        /// This class never assigns TOff through IEvse, so they stay empty unless a caller sets
        /// them, yet they are still displayed.
        /// </summary>
        public DeciPat TOff { get; set; } = new DeciPat();
        public DeciPat CpPlus { get; set; } = new DeciPat();
        public DeciPat CpMinus { get; set; } = new DeciPat();
        public DeciPat Duty { get; set; } = new DeciPat();
        public DeciPat FEvse { get; set; } = new DeciPat();
        public DeciPat IEvse { get; set; } = new DeciPat();
        /// <summary>
        /// Keeps UNDEFINED unless it is set from outside.
        /// </summary>
        public Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.CpStateOptions CpState { get; set; } = Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.CpStateOptions.UNDEFINED;

        #endregion

        #region constructors

        public ErrorsEvseMeasure(byte[] frame) : base(frame)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new(stream);

            System.IO.BinaryWriter writer = new(stream);
            writer.Write(frame);
            // Resets the stream to the start after writing, because without this the first read
            // would hit the end of the stream.
            stream.Position = 0;

            MeasureType = (MeasureType)reader.ReadUInt16();
            FlagsGlobal = reader.ReadUInt32();
            FlagsType = reader.ReadUInt32();
            Results = reader.ReadUInt32();

            // Each reading consumes DeciPat.FrameLength bytes, giving 14 + 5 × 6 = 44.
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
        /// These 11 values pair by index with the 11 names below, where Frequency is shown as "f".
        /// </summary>
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { UL1N, UL2N, UL3N, NPe, Frequency, TOff, CpPlus, CpMinus, Duty, FEvse, IEvse };
        public override List<string> MeasuresNamesToShow => new List<string>() { "UL1N", "UL2N", "UL3N", "NPe", "f", "TOff", "CpPlus", "CpMinus", "Duty", "FEvse", "IEvse" };

        #endregion

        #region methods
        public void SetMeasureFinish()
        {
            // Replaces every bit of the parsed result word.
            Results = (uint)ResultsFlags.Indefinable.Value;
            
        }
        #endregion
    }
}
