// Stand-in for an MPI-502 (or MZC-304) installation meter on its serial line, Eeprom protocol: a
// request is one command letter, its arguments and the CRC-16 (0x1021, start 0, low byte first);
// the answer is fixed in length per command and ends in the same CRC. The meter keeps 32 KB of
// memory (values big-endian, calibration block 0x100..0x3FD guarded by the CRC word at 0x3FE).
// A request whose CRC does not fit is ignored, as the meter does.
using System.Text;

namespace Stubs.Devices.MPI
{
    public sealed class Mpi502Meter : SerialDevice
    {
        private const byte s_Ack = 0x06;

        /// <summary> Request lengths per command letter. </summary>
        private static readonly Dictionary<char, int> s_Lengths = new Dictionary<char, int>
        {
            ['V'] = 3, ['o'] = 5, ['z'] = 7, ['A'] = 4, ['B'] = 4, ['F'] = 4, ['g'] = 3
        };

        public Mpi502Meter(string identity)
        {
            Identity = identity;
        }

        /// <summary> Name and firmware version the meter reports, e.g. "MPI-502 1.05". </summary>
        public string Identity { get; }

        public byte[] Memory { get; } = new byte[0x8000];

        /// <summary>
        /// The serial number at 0x100: three 16-bit words of two ASCII characters each (first
        /// character in the low byte), stored big-endian like every value.
        /// </summary>
        public string SerialNumber
        {
            set
            {
                for (var i = 0; i < 6; i++)
                {
                    Memory[0x100 + (i ^ 1)] = (byte)value[i];
                }
            }
        }

        /// <summary> RMS and mean of the voltage on each pre-measurement channel: channel * 10 + 0.5 and half of it. </summary>
        public float PreVoltage(byte channel) => channel * 10 + 0.5f;

        /// <summary> Raw reading of the battery divider. </summary>
        public float BatteryBits { get; set; } = 512;

        public ushort[] Counters { get; } = { 11, 300, 33, 4000, 55, 66, 777 };

        /// <summary> True when the calibration block matches the CRC word stored after it. </summary>
        public bool CalibrationCrcValid => MpiCrc.Ccitt(Memory, 0x100, 0x2FE) == (Memory[0x3FE] << 8 | Memory[0x3FF]);

        protected override int Handle(byte[] received)
        {
            if (!s_Lengths.TryGetValue((char)received[0], out var length))
            {
                return received.Length;
            }
            if (received.Length < length)
            {
                return 0;
            }
            if (MpiCrc.Ends(MpiCrc.Ccitt, received, 0, length - 2))
            {
                Answer(received);
            }
            return length;
        }

        private void Answer(byte[] request)
        {
            var address = request.Length > 2 ? request[1] | request[2] << 8 : 0;
            switch ((char)request[0])
            {
                case 'V':
                    Reply(Encoding.ASCII.GetBytes(Identity.PadRight(16, '\0')));
                    break;
                case 'o':
                    Reply(Memory[address], Memory[address + 1]);
                    break;
                case 'z':
                    Memory[address] = request[3];
                    Memory[address + 1] = request[4];
                    Reply(s_Ack);
                    break;
                case 'A':
                    Reply(BigEndian(PreVoltage(request[1])).Concat(BigEndian(PreVoltage(request[1]) / 2)).ToArray());
                    break;
                case 'B':
                    Reply(BigEndian(BatteryBits));
                    break;
                case 'F':
                    // Seven 16-bit counters, big-endian.
                    Reply(Counters.SelectMany(x => new[] { (byte)(x >> 8), (byte)x }).ToArray());
                    break;
                case 'g':
                    Reply(s_Ack);
                    break;
            }
        }

        private static byte[] BigEndian(float value) => BitConverter.GetBytes(value).Reverse().ToArray();

        /// <summary> How many of the next answers go out with a broken CRC, as on a noisy line. </summary>
        public int CorruptAnswers { get; set; }

        private void Reply(params byte[] content)
        {
            var answer = MpiCrc.Append(MpiCrc.Ccitt, content);
            if (CorruptAnswers > 0)
            {
                CorruptAnswers--;
                answer[answer.Length - 1] ^= 0xFF;
            }
            Send(answer);
        }
    }
}
