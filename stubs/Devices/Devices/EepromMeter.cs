// Stand-in for a meter on the EEPROM protocol (the battery tester AKUTESTER1 and the other Eeprom
// families of the device parts). A request is an order byte, its arguments and the CRC; the meter
// answers with the content the order asks for followed by its CRC: 'V' its identification text
// (16 characters), 'o' address(lo, hi) the memory word there, 'z' address(lo, hi) byte byte stores
// the word and confirms with ACK 0x06, or refuses with NAck 0x15 in its write-protected area. Any
// other order is refused.
using System.Text;

namespace Stubs.Devices.Devices
{
    public sealed class EepromMeter : SerialDevice
    {
        private const byte Ack = 0x06;
        private const byte NAck = 0x15;

        private static readonly Dictionary<byte, int> s_ArgumentLengths = new Dictionary<byte, int>
        {
            [(byte)'V'] = 0,
            [(byte)'o'] = 2,
            [(byte)'z'] = 4
        };

        private readonly string m_Identification;

        public EepromMeter(string identification, int memorySize)
        {
            m_Identification = identification.PadRight(16, '\0').Substring(0, 16);
            Memory = new byte[memorySize];
        }

        public byte[] Memory { get; }

        /// <summary>
        /// Writes at or above this address are refused (calibration area locked).
        /// </summary>
        public int WriteProtectedFrom { get; set; } = int.MaxValue;

        /// <summary>
        /// When set, every answer reaches the program with a damaged checksum.
        /// </summary>
        public bool NoisyLine { get; set; }

        protected override int Handle(byte[] received)
        {
            if (!s_ArgumentLengths.TryGetValue(received[0], out var arguments))
            {
                // Unknown order: its length is found where the checksum fits.
                for (var length = 1; length + 2 <= received.Length; length++)
                {
                    if (Crc16.Check(received, 0, length))
                    {
                        Answer(NAck);
                        return length + 2;
                    }
                }
                return 0;
            }

            var used = 1 + arguments + 2;
            if (received.Length < used)
            {
                return 0;
            }
            if (!Crc16.Check(received, 0, 1 + arguments))
            {
                return used; // a damaged request gets no answer
            }

            var address = arguments >= 2 ? received[1] | received[2] << 8 : 0;
            switch ((char)received[0])
            {
                case 'V':
                    Answer(Encoding.ASCII.GetBytes(m_Identification));
                    break;
                case 'o':
                    Answer(Memory[address], Memory[address + 1]);
                    break;
                default:
                    if (address >= WriteProtectedFrom)
                    {
                        Answer(NAck);
                        break;
                    }
                    Memory[address] = received[3];
                    Memory[address + 1] = received[4];
                    Answer(Ack);
                    break;
            }
            return used;
        }

        private void Answer(params byte[] content) => Send(Crc16.Seal(new List<byte>(content), 0, NoisyLine));
    }
}
