// Checksum of the meters' serial protocols (EEPROM, cross and ElvaLix boards): CRC-16 with
// polynomial 0x1021 and start value 0, sent low byte first after the bytes it covers.
namespace Stubs.Devices.Devices
{
    public static class Crc16
    {
        public static ushort Compute(IList<byte> data, int offset, int count)
        {
            ushort crc = 0;
            for (var i = offset; i < offset + count; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// True when the two bytes after data[offset..offset+count) hold its checksum.
        /// </summary>
        public static bool Check(IList<byte> data, int offset, int count) =>
            data.Count >= offset + count + 2 && Compute(data, offset, count) == (data[offset + count] | data[offset + count + 1] << 8);

        /// <summary>
        /// Appends the checksum of data[offset..] (damaged when spoil is set, as a noisy line does).
        /// </summary>
        public static byte[] Seal(List<byte> data, int offset, bool spoil = false)
        {
            var crc = Compute(data, offset, data.Count - offset) ^ (spoil ? 0x5A5A : 0);
            data.Add((byte)crc);
            data.Add((byte)(crc >> 8));
            return data.ToArray();
        }
    }
}
