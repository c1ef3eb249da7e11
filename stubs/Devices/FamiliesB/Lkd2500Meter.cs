// Stand-in for the LKD-2500 cable locator. Binary orders are the order letter, the whole frame
// length (16 bits, low byte first), the arguments and a CRC-16 (0x1021, start 0, low byte first);
// answers have the same form: 'V' opens a service session and identifies the meter (serial number
// at 3, model at 13), 'Q' closes the session, 'O' address reads a coefficient (4 bytes), 'Z'
// address value writes it, 'S' serial sets the serial number, 'T' test runs a self test (status:
// ACK 0x06 passed, NAck 0x15 failed) and 'B' item reads a battery-manager value (16 bits). Text
// orders ('M', 'E', 'A', 'D', 'C') end in a newline, carry no CRC and get no answer.
using System.Text;
using Stubs.Devices.Devices;

namespace Stubs.Devices.FamiliesB
{
    public sealed class Lkd2500Meter : SerialDevice
    {
        private const byte Ack = 0x06, NAck = 0x15;

        public string Model { get; set; } = "LKD2500";

        public string SerialNumber { get; set; } = "000000";

        public Dictionary<ushort, byte[]> Coefficients { get; } = new Dictionary<ushort, byte[]>();

        /// <summary>
        /// Self tests by code, true when they pass.
        /// </summary>
        public Dictionary<ushort, bool> Tests { get; } = new Dictionary<ushort, bool>();

        public Dictionary<ushort, short> Battery { get; } = new Dictionary<ushort, short>();

        public bool Session { get; private set; }

        public List<string> TextOrders { get; } = new List<string>();

        protected override int Handle(byte[] received)
        {
            if ("MEADC".IndexOf((char)received[0]) >= 0)
            {
                var end = Array.IndexOf(received, (byte)'\n');
                if (end < 0)
                {
                    return 0;
                }
                TextOrders.Add(Encoding.ASCII.GetString(received, 0, end));
                return end + 1;
            }
            if (received.Length < 3 || received.Length < (received[1] | received[2] << 8))
            {
                return 0;
            }
            var length = received[1] | received[2] << 8;
            if (length < 5 || !Crc16.Check(received, 0, length - 2))
            {
                return Math.Max(length, 1);
            }
            var address = (ushort)(length >= 7 ? received[3] | received[4] << 8 : 0);
            var content = new List<byte>();
            switch ((char)received[0])
            {
                case 'V':
                    Session = true;
                    content.AddRange(Encoding.ASCII.GetBytes(SerialNumber + "\0\0\0\0" + Model.PadRight(13, '\0')));
                    break;
                case 'Q':
                    Session = false;
                    content.Add(Ack);
                    break;
                case 'O':
                    content.AddRange(Coefficients.TryGetValue(address, out var value) ? value : new byte[4]);
                    break;
                case 'Z':
                    Coefficients[address] = received.Skip(5).Take(4).ToArray();
                    content.Add(Ack);
                    break;
                case 'S':
                    SerialNumber = Encoding.ASCII.GetString(received, 5, 6);
                    content.Add(Ack);
                    break;
                case 'T':
                    content.Add(Tests.TryGetValue(address, out var passed) && passed ? Ack : NAck);
                    break;
                case 'B':
                    content.AddRange(Battery.TryGetValue(address, out var reading) ? BitConverter.GetBytes(reading) : new[] { NAck });
                    break;
                default:
                    content.Add(NAck);
                    break;
            }
            var answer = new List<byte> { received[0], (byte)(content.Count + 5), (byte)(content.Count + 5 >> 8) };
            answer.AddRange(content);
            Send(Crc16.Seal(answer, 0));
            return length;
        }
    }
}
