// Stand-in for the MZC-305/MZC-306 short-circuit loop meters (19200 8N1), EEPROM order protocol of
// OrderMeter with numbers kept least significant byte first. Measuring orders: 0x75 channel reads a
// sensor voltage (answer: 32-bit value, CRC); 0x70 carries a sub-order: 0x8A channel 0 measures a
// one-phase voltage, 0xA9 channel a two-phase voltage, 0xA1 the loop impedance (answer: 32-bit
// value, status byte - 0 when the measurement went well -, CRC), 0x12 mask state switches the relays
// of the mask (answered by a bare ACK).
namespace Stubs.Devices.FamiliesB
{
    public sealed class Mzc305Meter : OrderMeter
    {
        public Mzc305Meter(string identification)
            : base(identification, 0x8000)
        {
        }

        protected override bool BigEndian => false;

        /// <summary>
        /// Readings by order: (0x75, channel), (0x8A, channel), (0xA9, channel), (0xA1, 0).
        /// </summary>
        public Dictionary<(byte Order, byte Channel), int> Readings { get; } = new Dictionary<(byte, byte), int>();

        /// <summary>
        /// Status reported with every measurement (e.g. 2: voltage out of range).
        /// </summary>
        public byte Status { get; set; }

        /// <summary>
        /// Relays K1..K5 as bits.
        /// </summary>
        public byte Relays { get; private set; }

        protected override byte[] Answer(byte[] order)
        {
            switch (order[0])
            {
                case 0x75:
                    return Sealed(Bytes(Readings[(0x75, order[1])]));
                case 0x70 when order[1] == 0x12:
                    Relays = (byte)(order[3] != 0 ? Relays | order[2] : Relays & ~order[2]);
                    return new[] { Ack };
                case 0x70:
                    var channel = order[1] == 0xA1 ? (byte)0 : order[2];
                    return Sealed(Bytes(Readings[(order[1], channel)]).Concat(new[] { Status }).ToArray());
                default:
                    return base.Answer(order);
            }
        }
    }
}
