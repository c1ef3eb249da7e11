// The two checksums the MPI meters put on their serial frames: CRC-16 with polynomial 0x1021 and
// start 0 (Eeprom, IB and FS frames) and the Modbus CRC-16 (reflected 0xA001, start 0xFFFF; also
// that of the MIC-RS2, MIC-RS485 and PQM stand-ins); both travel low byte first.
namespace Stubs.Devices.MPI
{
    public static class MpiCrc
    {
        public static ushort Ccitt(byte[] data, int offset, int count) => Devices.Crc16.Compute(data, offset, count);

        public static ushort Modbus(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (var i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        /// <summary> True when the count bytes from offset are followed by their CRC, low byte first. </summary>
        public static bool Ends(Func<byte[], int, int, ushort> crc, byte[] data, int offset, int count) =>
            data.Length >= offset + count + 2 && crc(data, offset, count) == (data[offset + count] | data[offset + count + 1] << 8);

        /// <summary> The frame with its CRC appended, low byte first. </summary>
        public static byte[] Append(Func<byte[], int, int, ushort> crc, params byte[] frame)
        {
            var value = crc(frame, 0, frame.Length);
            return frame.Concat(new[] { (byte)value, (byte)(value >> 8) }).ToArray();
        }
    }
}
