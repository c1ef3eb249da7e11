// Stand-in for the MRU-20/MRU-21 earth resistance meters (19200 8N1), EEPROM order protocol of
// OrderMeter with numbers kept least significant byte first. Measuring orders: 0x75 channel reads
// the pre-amplified voltage of a channel (answer: order, 16-bit value, CRC), 0x76 main sub sets a
// multiplexer, 0x77 frequency time integrates (answer: order, 32-bit count, status, CRC), 0x78
// generator sets the generator, 0x79 0 relay sets the relays (each setting confirmed by ACK, CRC).
namespace Stubs.Devices.FamiliesB
{
    public sealed class Mru20Meter : OrderMeter
    {
        public Mru20Meter(string identification)
            : base(identification, 0x8000)
        {
        }

        protected override bool BigEndian => false;

        /// <summary>
        /// Pre-amplified voltage by channel (4 knob, 5 battery, 7 initial).
        /// </summary>
        public Dictionary<byte, ushort> PreVoltages { get; } = new Dictionary<byte, ushort>();

        /// <summary>
        /// Integrator counts by (time code, generator mask).
        /// </summary>
        public Dictionary<(byte Time, byte Frequency), uint> Integrals { get; } = new Dictionary<(byte, byte), uint>();

        /// <summary>
        /// Mask last set on each multiplexer (0 input, 1 gain, 2 integration, 3 relays).
        /// </summary>
        public Dictionary<byte, byte> Multiplexers { get; } = new Dictionary<byte, byte>();

        public byte Generator { get; private set; }

        public byte Relay { get; private set; } = 0xFF;

        protected override byte[] Answer(byte[] order)
        {
            switch (order[0])
            {
                case 0x75:
                    return Sealed(new[] { order[0] }.Concat(Bytes(PreVoltages[order[1]])).ToArray());
                case 0x76:
                    Multiplexers[order[1]] = order[2];
                    return Sealed(Ack);
                case 0x77:
                    return Sealed(new[] { order[0] }.Concat(Bytes((int)Integrals[(order[2], order[1])])).Concat(new byte[] { 0 }).ToArray());
                case 0x78:
                    Generator = order[1];
                    return Sealed(Ack);
                case 0x79:
                    Relay = order[2];
                    return Sealed(Ack);
                default:
                    return base.Answer(order);
            }
        }
    }
}
