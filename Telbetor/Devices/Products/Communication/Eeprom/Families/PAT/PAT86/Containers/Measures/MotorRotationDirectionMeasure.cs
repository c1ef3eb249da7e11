/*
 * Decodes the three phase voltages U, V and W from a measurement frame and exposes them as
 * index-paired display values and names; the header fields are not read in this constructor.
 */
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Containers.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures
{
    /// <summary>
    /// Reads only the three phase voltages; the header bytes are left to the base constructor.
    /// </summary>
    public class MotorRotationDirectionMeasure : MeasurePrototypeFast
    {
        public MotorRotationDirectionMeasure(byte[] frame) : base(frame)
        {
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            // Writing leaves the stream position at the end; setting it to 14 both rewinds and
            // skips the header, and without it every ReadBytes would return an empty array.
            new BinaryWriter(stream).Write(frame);
            // Skips the 14-byte header: 2 + 4 + 4 + 4. Three 6-byte fields follow, giving 14 + 18
            // = 32.
            stream.Position = 14;
            // The voltages sit at offsets 14, 20 and 26, so their read order must match the frame.
            U = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            V = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
            W = new DeciPat(reader.ReadBytes(DeciPat.FrameLength));
        }
        public override int FrameShortLength => 32;
        public override List<DeciPat> MeasuresValuesToShow => new List<DeciPat>() { U, V, W };
        public override List<string> MeasuresNamesToShow => new List<string>() { "U", "V", "W" };

        public DeciPat U { get; private set; }
        public DeciPat V { get; private set; }
        public DeciPat W { get; private set; }
    }
}
