/*
 * Decodes the system-wide frame, keeping only its first float as frequency.
 */
namespace Telbetor.Devices.Products.Major.PQM.PQM701
{
    public class PQM701AllSystemActuall
    {
        public float Freuqency { get; set; }
        public void SetAllValues(byte[] AllSystemFrame)
        {
            System.IO.MemoryStream str = new System.IO.MemoryStream();
            System.IO.BinaryReader reader = new System.IO.BinaryReader(str);
            System.IO.BinaryWriter wr = new System.IO.BinaryWriter(str);
            // Copies 96 bytes, so frames must hold at least 96; BinaryReader reads little-endian.
            wr.Write(AllSystemFrame, 0, 96);
            str.Position = 0;
            Freuqency = reader.ReadSingle();
        }
    }
}
