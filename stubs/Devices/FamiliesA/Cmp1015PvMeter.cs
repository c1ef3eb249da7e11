// Stand-in for the CMP-1015-PV clamp meter's Bluetooth LE side (it advertises "CMP-1015-PV"):
// a frame is the header AB CD, a command or function byte, its data and a checksum byte (sum of
// the bytes before it). A ping (command 0x50) written to the meter is answered by a notification
// of its reading: function byte and main value as a little-endian float.
namespace Stubs.Devices.FamiliesA
{
    public sealed class Cmp1015PvMeter
    {
        public const string Name = "CMP-1015-PV";

        /// <summary>
        /// Knob position: 1 A AC, 2 A DC, 3 V AC, 4 V DC, 5 V LoZ, 6 Hz, 7 Ω, 8 F, 9 °C.
        /// </summary>
        public byte Function { get; set; } = 3;

        public float Value { get; set; } = 230.4f;

        public int Pings { get; private set; }

        /// <summary>
        /// The notifications the meter sends for a frame written to it.
        /// </summary>
        public IEnumerable<byte[]> Written(byte[] frame)
        {
            if (frame.Length == 4 && frame[0] == 0xAB && frame[1] == 0xCD && frame[2] == 0x50 && frame[3] == (byte)frame.Take(3).Sum(x => x))
            {
                Pings++;
                var reading = new byte[] { 0xAB, 0xCD, Function }.Concat(BitConverter.GetBytes(Value)).ToArray();
                yield return reading.Concat(new[] { (byte)reading.Sum(x => x) }).ToArray();
            }
        }
    }
}
