// Stand-in for the MZC-310S line of loop meters for traction networks (MZC-310S keeps its numbers
// most significant byte first, MZC-320S/330S/340-PV least significant first), 19200 8N1, EEPROM order
// protocol of OrderMeter; 'V' answers 14 characters of name and version and the two bytes of the
// firmware checksum. Measuring orders (answers end in the CRC): 0x70 scope - scope bits 0 and 1
// together: wind-speed voltage (U, F floats, S, error words); bit 0 or 1 alone: two- or four-wire
// measurement (Uac1, Uac2, Ub1, Ub2, VH1, VH2, VL1, VL2 floats, two 32-bit times, U_B float, error
// word); 0x54 scope: temperature (order, float, error byte); 0x61 channel: converter value
// and error words; 0x72 channel: voltmeter float; 0x73 1 stores the coefficients (ACK and CRC);
// 0x66 measures the offsets (bare ACK).
namespace Stubs.Devices.FamiliesB
{
    public sealed class Mzc310Meter : OrderMeter
    {
        private readonly bool m_BigEndian;

        public Mzc310Meter(string name, ushort checksum, bool bigEndian)
            : base(name.PadRight(14, '\0') + (char)(checksum >> 8) + (char)(checksum & 0xFF), 0x8000)
        {
            m_BigEndian = bigEndian;
        }

        protected override bool BigEndian => m_BigEndian;

        /// <summary>
        /// Wind-speed sensor voltage and frequency, and its sample count.
        /// </summary>
        public float[] WindSpeed { get; set; } = new float[2];

        public ushort Samples { get; set; }

        /// <summary>
        /// Uac1, Uac2, Ub1, Ub2, VH1, VH2, VL1, VL2, then U_B.
        /// </summary>
        public float[] Loop { get; set; } = new float[9];

        public int[] Times { get; set; } = new int[2];

        public ushort Error { get; set; }

        public float Temperature { get; set; }

        public Dictionary<byte, ushort> Converter { get; } = new Dictionary<byte, ushort>();

        /// <summary>
        /// Voltmeter readings by scope byte (channel, plus 0x40 for a value in volts).
        /// </summary>
        public Dictionary<byte, float> Voltmeter { get; } = new Dictionary<byte, float>();

        public List<byte> Scopes { get; } = new List<byte>();

        public int CoefficientsStored { get; private set; }

        protected override byte[] Answer(byte[] order)
        {
            switch (order[0])
            {
                case 0x70:
                    Scopes.Add(order[1]);
                    if ((order[1] & 3) == 3)
                    {
                        return Sealed(WindSpeed.SelectMany(Bytes).Concat(Bytes(Samples)).Concat(Bytes(Error)).ToArray());
                    }
                    return Sealed(Loop.Take(8).SelectMany(Bytes).Concat(Times.SelectMany(Bytes)).Concat(Bytes(Loop[8])).Concat(Bytes(Error)).ToArray());
                case 0x54:
                    Scopes.Add(order[1]);
                    return Sealed(new[] { order[0] }.Concat(Bytes(Temperature)).Concat(new[] { (byte)Error }).ToArray());
                case 0x61:
                    return Sealed(Bytes(Converter[order[1]]).Concat(Bytes(Error)).ToArray());
                case 0x72:
                    return Sealed(Bytes(Voltmeter[order[1]]));
                case 0x73:
                    CoefficientsStored++;
                    return Sealed(Ack);
                case 0x66:
                    return new[] { Ack };
                default:
                    return base.Answer(order);
            }
        }
    }
}
