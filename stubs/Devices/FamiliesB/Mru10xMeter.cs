// Stand-in for the MRU-10x earth resistance meters (MRU-100..106, 2400 8E2). Every byte travels as
// two characters, high nibble first, the first character of a frame marked by bit 7; inside, the
// frames are those of the EEPROM order protocol (order, arguments, CRC). Orders: 'V' name (16
// characters), 'o' 4 address(lo, hi) reads four bytes of memory, 'z' 2 address(lo, hi) byte byte
// writes a word, 'A' channel reads a converter (16-bit value), 'U' branch an AC voltage, 'p' control
// measures voltage and current (U, I and a status byte: bits 7/6 overload/pattern of U, 5/4 of I,
// 3-2 and 1-0 the U and I ranges; floats in the meter's MSP430 form, raw counts when control bit 2
// or 7 is set), 'P' relay and 'L' port-line set outputs (bare ACK).
namespace Stubs.Devices.FamiliesB
{
    public sealed class Mru10xMeter : OrderMeter
    {
        public Mru10xMeter(string identification)
            : base(identification, 0x8000)
        {
        }

        protected override bool BigEndian => false;

        public Dictionary<byte, ushort> Converter { get; } = new Dictionary<byte, ushort>();

        public (float U, float I) Reading { get; set; }

        public (int U, int I) Counts { get; set; }

        public byte Status { get; set; }

        public byte Relay { get; private set; }

        public List<byte> PortLines { get; } = new List<byte>();

        protected override int Handle(byte[] received)
        {
            if ((received[0] & 0x80) == 0)
            {
                return 1;
            }
            var bytes = new byte[received.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)((received[2 * i] & 0x0F) << 4 | received[2 * i + 1] & 0x0F);
            }
            for (var length = 1; length + 2 <= bytes.Length; length++)
            {
                if (Devices.Crc16.Check(bytes, 0, length))
                {
                    var order = bytes.Take(length).ToArray();
                    Orders.Add(order);
                    Send(Characters(Refused(() => Answer(order), Sealed(NAck))));
                    return 2 * (length + 2);
                }
            }
            return 0;
        }

        protected override byte[] Answer(byte[] order)
        {
            var address = order.Length >= 4 ? order[2] | order[3] << 8 : 0;
            switch ((char)order[0])
            {
                case 'o':
                    return Sealed(Memory.Skip(address).Take(4).ToArray());
                case 'z':
                    Memory[address] = order[4];
                    Memory[address + 1] = order[5];
                    return new[] { Ack };
                case 'A':
                case 'U':
                    return Sealed(Bytes(Converter[order[1]]));
                case 'p':
                    var raw = (order[1] & 0x84) != 0;
                    var values = raw ? Bytes(Counts.U).Concat(Bytes(Counts.I)) : MspFloat(Reading.U).Concat(MspFloat(Reading.I));
                    return Sealed(values.Concat(new[] { Status }).ToArray());
                case 'P':
                    Relay = order[1];
                    return new[] { Ack };
                case 'L':
                    PortLines.Add(order[1]);
                    return new[] { Ack };
                default:
                    return base.Answer(order);
            }
        }

        /// <summary>
        /// A float as the meter keeps it: sign and top of the mantissa, exponent + 1 (of the 8-bit
        /// form), then the low mantissa bytes.
        /// </summary>
        public static byte[] MspFloat(float value)
        {
            var b = BitConverter.GetBytes(value);
            var exponent = (byte)((b[3] << 1 | b[2] >> 7) + (b[3] == 0 ? 0 : 1));
            return new[] { (byte)(b[2] & 0x7F | b[3] & 0x80), exponent, b[0], b[1] };
        }

        private static byte[] Characters(byte[] bytes) =>
            bytes.SelectMany((b, i) => new[] { (byte)((i == 0 ? 0x80 : 0) | b >> 4), (byte)(b & 0x0F) }).ToArray();
    }
}
