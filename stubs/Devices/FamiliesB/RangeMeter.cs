// Stand-in for the meters that measure by range code: the earth resistance meters MRU-10/11/12/30
// (numbers kept most significant byte first) and the loop meter MZC-20E (least significant byte
// first), 9600 8E1, EEPROM order protocol of OrderMeter. Own orders: 'G'
// frequency voltage sets the generator, 'P' relay state sets one relay, 'Q' opens all relays (each
// confirmed by ACK and CRC), 'A' range / 'B' range measure the raw / scaled value of a range (the
// top two bits of the range byte select the integration time, 0xFE is the battery, 0xFD the
// charger; answer: float and CRC), 'K' '1' resets the diagnostic timers and 'K' '2' the whole setup
// (answered by a bare ACK); 'O' bank gives the last cell used in a bank of the measurement memory
// and 'D' cell bank the record kept there (a 262-byte page; both answers end in the CRC).
namespace Stubs.Devices.FamiliesB
{
    public sealed class RangeMeter : OrderMeter
    {
        private readonly bool m_BigEndian;

        public RangeMeter(string identification, bool bigEndian)
            : base(identification, 0x8000)
        {
            m_BigEndian = bigEndian;
        }

        protected override bool BigEndian => m_BigEndian;

        /// <summary>
        /// Raw ('A') and scaled ('B') readings by range code (integration bits removed).
        /// </summary>
        public Dictionary<byte, float> Raw { get; } = new Dictionary<byte, float>();

        public Dictionary<byte, float> Scaled { get; } = new Dictionary<byte, float>();

        public (byte Frequency, byte Voltage) Generator { get; private set; }

        public Dictionary<byte, bool> Relays { get; } = new Dictionary<byte, bool>();

        /// <summary>
        /// Integration bits (0x80 standard, 0xC0 extended) of the last measurement order.
        /// </summary>
        public byte LastIntegration { get; private set; }

        /// <summary>
        /// Measurement memory: the records kept by bank and cell.
        /// </summary>
        public Dictionary<(byte Bank, byte Cell), byte[]> Records { get; } = new Dictionary<(byte, byte), byte[]>();

        public int DiagnosticResets { get; private set; }

        public int SetupResets { get; private set; }

        protected override byte[] Answer(byte[] order)
        {
            switch ((char)order[0])
            {
                case 'G':
                    Generator = (order[1], order[2]);
                    return Sealed(Ack);
                case 'P':
                    Relays[order[1]] = order[2] != 0;
                    return Sealed(Ack);
                case 'Q':
                    Relays.Clear();
                    return Sealed(Ack);
                case 'A':
                case 'B':
                    var range = order[1] >= 0xFD ? order[1] : (byte)(order[1] & 0x3F);
                    LastIntegration = order[1] >= 0xFD ? (byte)0 : (byte)(order[1] & 0xC0);
                    var readings = order[0] == 'A' ? Raw : Scaled;
                    return readings.TryGetValue(range, out var value) ? Sealed(Bytes(value)) : Sealed(NAck);
                case 'O':
                    return Sealed(Records.Keys.Where(k => k.Bank == order[1]).Max(k => k.Cell));
                case 'D':
                    return Sealed(Records[(order[2], order[1])].Concat(new byte[262]).Take(262).ToArray());
                case 'K' when order[1] == '1':
                    DiagnosticResets++;
                    return new[] { Ack };
                case 'K' when order[1] == '2':
                    SetupResets++;
                    return new[] { Ack };
                default:
                    return base.Answer(order);
            }
        }
    }
}
