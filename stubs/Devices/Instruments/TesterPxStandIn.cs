// Stand-in for the PX production tester board on its serial line (the TesterPxTester protocol):
// request [command][data][CRC-16 low, high] with no length byte, so each command has its size;
// answer [data][CRC-16 low, high] (CRC-16/XMODEM as CrcFramedDevice). 'V' name, 'C' all ports off,
// 'S' (address, port, state) -> ACK, 'G' (address, port) -> state 0/1, 'P' supply, 'U'/'O'/'A'/'F'
// settings -> ACK, 'M' (channel) -> the channel's raw and scaled voltage as two floats.
namespace Stubs.Devices.Instruments
{
    public class TesterPxStandIn : SerialDevice
    {
        private static readonly Dictionary<char, int> s_Sizes = new Dictionary<char, int>
        {
            ['V'] = 1, ['C'] = 1, ['f'] = 1, ['t'] = 1, ['R'] = 1, ['S'] = 4, ['G'] = 3, ['P'] = 3, ['W'] = 3,
            ['U'] = 2, ['O'] = 2, ['A'] = 2, ['F'] = 2, ['X'] = 2, ['M'] = 2, ['k'] = 2, ['K'] = 10
        };

        /// <summary> Output ports by (address, port number). </summary>
        public Dictionary<(byte, byte), bool> Ports { get; } = new Dictionary<(byte, byte), bool>();

        /// <summary> Volts on each measuring channel, and the ADC's volts per bit. </summary>
        public Dictionary<byte, float> Channels { get; } = new Dictionary<byte, float>();

        public float VoltsPerBit { get; set; } = 0.001f;

        public bool Supply { get; private set; }

        protected override int Handle(byte[] received)
        {
            if (!s_Sizes.TryGetValue((char)received[0], out var size))
            {
                return 1;
            }
            if (received.Length < size + 2)
            {
                return 0;
            }
            if (CrcFramedDevice.Crc(received, size) != BitConverter.ToUInt16(received, size))
            {
                return size + 2;
            }
            byte[] answer = { CrcFramedDevice.Ack };
            switch ((char)received[0])
            {
                case 'V':
                    answer = System.Text.Encoding.ASCII.GetBytes("TESTER-PX v1.00");
                    break;
                case 'C':
                    Ports.Clear();
                    break;
                case 'S':
                    Ports[(received[1], received[2])] = received[3] == 1;
                    break;
                case 'G':
                    answer = new[] { (byte)(Ports.TryGetValue((received[1], received[2]), out var on) && on ? 1 : 0) };
                    break;
                case 'P':
                    Supply = received[2] == 1;
                    break;
                case 'M':
                    var volts = Channels.TryGetValue(received[1], out var v) ? v : 0;
                    answer = BitConverter.GetBytes((float)Math.Round(volts / VoltsPerBit)).Concat(BitConverter.GetBytes(volts)).ToArray();
                    break;
            }
            var crc = CrcFramedDevice.Crc(answer, answer.Length);
            Send(answer.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray());
            return size + 2;
        }
    }
}
