// Base of the stand-ins for the LK testers (LKN-720, LKO-720; 115200 8E1). A frame is '$', a 16-bit
// length (low byte first) of what follows it, the order, its arguments and a CRC-16 (0x1021,
// start 0, low byte first) of all before it; the answer is framed the same way with the order
// echoed. Common orders: 'V' the name (24 characters), 'o' address reads a memory word and 'z'
// address word writes it (both answer ACK 0x06 first).
using System.Text;
using Stubs.Devices.Devices;

namespace Stubs.Devices.FamiliesB
{
    public abstract class LkMeter : SerialDevice
    {
        protected const byte Ack = 0x06;

        protected LkMeter(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public byte[] Memory { get; } = new byte[0x8000];

        protected override int Handle(byte[] received)
        {
            if (received[0] != '$')
            {
                return 1;
            }
            if (received.Length < 3 || received.Length < 3 + (received[1] | received[2] << 8))
            {
                return 0;
            }
            var length = 3 + (received[1] | received[2] << 8);
            if (Crc16.Check(received, 0, length - 2))
            {
                var order = received.Skip(3).Take(length - 5).ToArray();
                var content = OrderMeter.Refused(() => Answer(order), new byte[] { 0x15 });
                var frame = new List<byte> { (byte)'$', (byte)(content.Length + 3), (byte)(content.Length + 3 >> 8), order[0] };
                frame.AddRange(content);
                Send(Crc16.Seal(frame, 0));
            }
            return length;
        }

        /// <summary>
        /// What follows the echoed order in the answer to one request (order and arguments).
        /// </summary>
        protected virtual byte[] Answer(byte[] order)
        {
            var address = order.Length >= 3 ? order[1] | order[2] << 8 : 0;
            switch ((char)order[0])
            {
                case 'V':
                    return Encoding.ASCII.GetBytes(Name.PadRight(24, '\0'));
                case 'o':
                    return new[] { Ack, Memory[address], Memory[address + 1] };
                case 'z':
                    Memory[address] = order[3];
                    Memory[address + 1] = order[4];
                    return new[] { Ack };
                default:
                    return new byte[] { 0x15 };
            }
        }
    }
}
