// Stand-in for the LKO-720 tester, '$' protocol of LkMeter. Own orders: 'a' dac sets the clock
// tuning DAC and 'M' stage channel mux / 'T' periphery start the amplifier and audiovisual tests
// (ACK); 'b' reads the clock frequency (32-bit), 'P' the battery voltage (float), 'N' the
// statistics of the amplifier test (maximum, minimum, average, RMS, frequency; 32-bit each), 'w'
// 0x11 the radio levels (transmit, receive).
namespace Stubs.Devices.FamiliesB
{
    public sealed class Lko720Meter : LkMeter
    {
        public Lko720Meter(string name)
            : base(name)
        {
        }

        public ushort ClockTuning { get; private set; }

        /// <summary>
        /// Clock frequency in Hz at the tuning value set.
        /// </summary>
        public Func<ushort, uint> Clock { get; set; } = dac => 5500000u + dac;

        public float Battery { get; set; }

        public (byte Stage, byte Channel, byte Mux) Amplifier { get; private set; }

        public int[] Statistics { get; set; } = new int[5];

        public (byte Tx, byte Rx) Rssi { get; set; }

        public byte Periphery { get; private set; }

        protected override byte[] Answer(byte[] order)
        {
            switch ((char)order[0])
            {
                case 'a':
                    ClockTuning = (ushort)(order[1] | order[2] << 8);
                    return new[] { Ack };
                case 'b':
                    return BitConverter.GetBytes(Clock(ClockTuning));
                case 'P':
                    return BitConverter.GetBytes(Battery);
                case 'M':
                    Amplifier = (order[1], order[2], order[3]);
                    return new[] { Ack };
                case 'N':
                    return Statistics.SelectMany(BitConverter.GetBytes).ToArray();
                case 'T':
                    Periphery = order[1];
                    return new[] { Ack };
                case 'w':
                    return new[] { Rssi.Tx, Rssi.Rx };
                default:
                    return base.Answer(order);
            }
        }
    }
}
