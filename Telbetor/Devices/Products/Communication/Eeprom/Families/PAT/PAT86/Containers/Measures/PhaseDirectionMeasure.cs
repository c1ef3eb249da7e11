/*
 * Decodes three line-to-line voltages from a measurement frame for display, leaving header parsing
 * out of this constructor; values and names are listed in the same order so they pair by index.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Reads the three line-to-line voltages and skips the header like
    /// MotorRotationDirectionMeasure.
    /// </summary>
    public class PhaseDirectionMeasure : MeasurePrototypeFast
    {
        public PhaseDirectionMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            // Writing the frame leaves the stream positioned at its end, so the reads below depend
            // on the position being moved back to 14.
            new BinaryWriter(stream).Write(frame);
            // 14 is the header size. With three 6-byte fields the frame is 14 + 18 = 32 bytes.
            stream.Position = 14;
            // U12, U23 and U13 are read from offsets 14, 20 and 26; U13 comes last, after U23.
            U12 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            U23 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            U13 = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        public override int FrameShortLength => 32;
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { U12, U23, U13 };
        public override List<string> MeasuresNamesToShow => new List<string>() { "U12", "U23", "U13" };

        public DeciPat U12 { get; private set; }
        public DeciPat U23 { get; private set; }
        public DeciPat U13 { get; private set; }
    }
}
