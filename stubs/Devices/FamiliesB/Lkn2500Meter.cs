// Stand-in for the LKN-2500 cable locator receiver (115200 8N1). A request is '$', the number of
// argument bytes (16 bits, low byte first), the order, the arguments and a CRC-16 (0x1021, start 0,
// low byte first) of all but the leading '$'; the answer has the same form (its length counting
// what follows the order). Orders: 'v' the name (14 characters), 'i' the serial number (6), 'f'
// serial sets it, 'h' index reads the coefficient pair (A, B floats) at index, 'e' index A B writes
// it (in the working memory), 'g' crc stores the coefficients for good when crc is the CRC of the
// serial number and all coefficient floats (ACK, else NAck, and a spare byte), 'a' gain, 'b' mode
// signal power and 'c' on/off set the current gain, the generator and the transmitter (ACK), 'd'
// kind reads a result (1 voltage, 2 current; float).
using System.Text;
using Stubs.Devices.Devices;

namespace Stubs.Devices.FamiliesB
{
    public sealed class Lkn2500Meter : SerialDevice
    {
        private const byte Ack = 0x06, NAck = 0x15;

        public Lkn2500Meter(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string SerialNumber { get; set; } = "000000";

        /// <summary>
        /// Eleven coefficient pairs, A and B of pair n at 8n and 8n + 4.
        /// </summary>
        public byte[] Coefficients { get; } = new byte[88];

        public byte[] Stored { get; private set; }

        public (byte Gain, byte Mode, byte Signal, byte Power, byte Transmitter) Settings { get; private set; }

        public float[] Results { get; set; } = new float[3];

        protected override int Handle(byte[] received)
        {
            if (received[0] != '$')
            {
                return 1;
            }
            if (received.Length < 3 || received.Length < 6 + (received[1] | received[2] << 8))
            {
                return 0;
            }
            var length = 6 + (received[1] | received[2] << 8);
            if (Crc16.Check(received, 1, length - 3))
            {
                var content = OrderMeter.Refused(() => Answer(received[3], received.Skip(4).Take(length - 6).ToArray()), new[] { NAck });
                var frame = new List<byte> { (byte)'$', (byte)content.Length, (byte)(content.Length >> 8), received[3] };
                frame.AddRange(content);
                Send(Crc16.Seal(frame, 1));
            }
            return length;
        }

        private byte[] Answer(byte order, byte[] arguments)
        {
            var s = Settings;
            switch ((char)order)
            {
                case 'v':
                    return Encoding.ASCII.GetBytes(Name.PadRight(14, '\0'));
                case 'i':
                    return Encoding.ASCII.GetBytes(SerialNumber);
                case 'f':
                    SerialNumber = Encoding.ASCII.GetString(arguments);
                    return new[] { Ack };
                case 'h':
                    return Coefficients.Skip(8 * arguments[0]).Take(8).ToArray();
                case 'e':
                    Array.Copy(arguments, 1, Coefficients, 8 * arguments[0], 8);
                    return new[] { Ack };
                case 'g':
                    var crc = Crc16.Compute(Encoding.ASCII.GetBytes(SerialNumber).Concat(Coefficients).ToArray(), 0, 6 + Coefficients.Length);
                    var good = crc == (arguments[0] | arguments[1] << 8);
                    Stored = good ? (byte[])Coefficients.Clone() : Stored;
                    return new[] { good ? Ack : NAck, (byte)0 };
                case 'a':
                    Settings = (arguments[0], s.Mode, s.Signal, s.Power, s.Transmitter);
                    return new[] { Ack };
                case 'b':
                    Settings = (s.Gain, arguments[0], arguments[1], arguments[2], s.Transmitter);
                    return new[] { Ack };
                case 'c':
                    Settings = (s.Gain, s.Mode, s.Signal, s.Power, arguments[0]);
                    return new[] { Ack };
                case 'd':
                    return BitConverter.GetBytes(Results[arguments[0]]);
                default:
                    return new[] { NAck };
            }
        }
    }
}
