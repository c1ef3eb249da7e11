// Stand-in for the LKN-720 loop-current tester, '$' protocol of LkMeter. Own orders (answering ACK
// first): 'A' channel reads an ADC channel (float), 'C' / 'D' level enter the current measurement
// (float), 'T' / 'U' dac start the current-source calibration ('U' echoes the DAC value), 'Q' stops
// it, 'B' enters the calibration mode.
namespace Stubs.Devices.FamiliesB
{
    public sealed class Lkn720Meter : LkMeter
    {
        public Lkn720Meter(string name)
            : base(name)
        {
        }

        public Dictionary<byte, float> Adc { get; } = new Dictionary<byte, float>();

        public Dictionary<byte, float> Currents { get; } = new Dictionary<byte, float>();

        /// <summary>
        /// DAC value of the running current-source calibration, null when stopped.
        /// </summary>
        public ushort? Calibration { get; private set; }

        public bool CalibrationMode { get; private set; }

        protected override byte[] Answer(byte[] order)
        {
            switch ((char)order[0])
            {
                case 'A':
                    return new[] { Ack }.Concat(BitConverter.GetBytes(Adc[order[1]])).ToArray();
                case 'C':
                case 'D':
                    return new[] { Ack }.Concat(BitConverter.GetBytes(Currents[order[1]])).ToArray();
                case 'T':
                case 'U':
                    Calibration = (ushort)(order[1] | order[2] << 8);
                    return order[0] == 'U' ? new[] { Ack, order[1], order[2] } : new[] { Ack };
                case 'Q':
                    Calibration = null;
                    return new[] { Ack };
                case 'B':
                    CalibrationMode = true;
                    return new[] { Ack };
                default:
                    return base.Answer(order);
            }
        }
    }
}
