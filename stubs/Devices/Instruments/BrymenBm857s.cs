// Stand-in for the Brymen BM857s handheld multimeter on its PC link. The program asks with
// DLE STX, three zero bytes, XOR checksum, DLE ETX; the meter answers with what its display shows:
// DLE STX, command byte, length (function bytes + text), four function bytes (the rotary switch
// position, low byte first: 0x7 V, 0x80 ohm, 0x203 A, ...), the display text, the XOR of function
// bytes and text, DLE ETX. An overload shows " OL" (3 characters).
using System.Text;

namespace Stubs.Devices.Instruments
{
    public class BrymenBm857s : SerialDevice
    {
        /// <summary> Rotary switch position (function code). </summary>
        public ushort Function { get; set; } = 0x7;

        /// <summary> Display text, e.g. "230.50" or " OL". </summary>
        public string Display { get; set; } = "0.000";

        protected override int Handle(byte[] received)
        {
            if (received.Length < 8)
            {
                return 0;
            }
            if (received[0] != 0x10 || received[1] != 0x02 || received[6] != 0x10 || received[7] != 0x03 || (received[2] ^ received[3] ^ received[4]) != received[5])
            {
                return 1;
            }
            var data = new[] { (byte)Function, (byte)(Function >> 8), (byte)0, (byte)0 }.Concat(Encoding.ASCII.GetBytes(Display)).ToArray();
            var answer = new List<byte> { 0x10, 0x02, 0x00, (byte)data.Length };
            answer.AddRange(data);
            answer.Add(data.Aggregate((byte)0, (x, b) => (byte)(x ^ b)));
            answer.AddRange(new byte[] { 0x10, 0x03 });
            Send(answer.ToArray());
            return 8;
        }
    }
}
