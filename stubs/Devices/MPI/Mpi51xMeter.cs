// Stand-in for an MPI-515 / MPI-516 installation meter on its serial line: two boards on one IB bus,
// the measuring board (node 5) and the charger/USB board (node 2), the computer being node 1. An IB
// frame is the signature AB CD, its whole length (2 bytes), sender, receiver, the order byte with
// its arguments and the CRC-16 (0x1021, start 0); numbers are little-endian. A board answers with
// the addresses swapped, the order byte again, its content and the CRC; orders that only set
// something are answered with ACK (0x06). A frame with a wrong CRC or for another node is ignored.
using System.Text;

namespace Stubs.Devices.MPI
{
    public sealed class Mpi51xMeter : SerialDevice
    {
        private const byte s_Ack = 0x06, s_Computer = 1, s_MeasuringBoard = 5, s_ChargerBoard = 2;

        /// <summary>
        /// Both boards identify themselves in 23 characters: serial number (6), firmware version
        /// (major digit, two minor digits), a tag character, the 7-character name, the hardware
        /// type (4) and two spare characters.
        /// </summary>
        public Mpi51xMeter(string serialNumber, string version, string name)
        {
            MeasuringBoardIdentity = serialNumber + version + "0" + name + "2430\0\0";
            ChargerBoardIdentity = serialNumber + version + "0" + name + "0101\0\0";
        }

        public string MeasuringBoardIdentity { get; set; }

        public string ChargerBoardIdentity { get; set; }

        /// <summary> Measuring board memory (little-endian values, calibration coefficients). </summary>
        public byte[] Memory { get; } = new byte[0x8000];

        /// <summary>
        /// Measuring board setup, 254 bytes: next calibration day (from 2000) at 16, MAC addresses
        /// of LAN, Wi-Fi and USB at 34, 40 and 46, last calibration day at 58.
        /// </summary>
        public byte[] Setup { get; } = new byte[254];

        /// <summary> Measuring board state (first byte of its 146-byte status) and measurement counter. </summary>
        public byte State { get; set; }

        public ushort MeasureCounter { get; set; }

        /// <summary> The orders with their arguments (event number first) the measuring board was given by 'E'. </summary>
        public List<byte[]> Events { get; } = new List<byte[]>();

        /// <summary> The event containers the charger board was given by 'E'. </summary>
        public List<byte[]> ChargerEvents { get; } = new List<byte[]>();

        /// <summary> Charger board: battery charge in percent, charging status, power key presses, accessory power lines. </summary>
        public sbyte BatteryPercent { get; set; } = 87;

        public byte ChargingStatus { get; set; }

        public byte PowerKeyPresses { get; set; }

        public byte PowerLines { get; set; }

        /// <summary> The raw RMS of a range of the measuring board: range + 0.25, its mean half of it. </summary>
        public float Rms(byte range) => range + 0.25f;

        protected override int Handle(byte[] received)
        {
            var length = FamiliesA.IbBoards.FrameLength(received);
            if (length <= 0)
            {
                return -length;
            }
            if (received[4] == s_Computer)
            {
                var order = new BinaryReader(new MemoryStream(received, 7, length - 9));
                if (received[5] == s_MeasuringBoard)
                {
                    MeasuringBoard(received[6], order);
                }
                else if (received[5] == s_ChargerBoard)
                {
                    ChargerBoard(received[6], order);
                }
            }
            return length;
        }

        private void MeasuringBoard(byte order, BinaryReader arguments)
        {
            var content = new MemoryStream();
            var answer = new BinaryWriter(content);
            switch ((char)order)
            {
                case 'V':
                    answer.Write(Encoding.ASCII.GetBytes(MeasuringBoardIdentity));
                    break;
                case 'S':
                    answer.Write(new[] { State, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0 });
                    answer.Write(MeasureCounter);
                    answer.Write(new byte[44 + 90]);
                    break;
                case 'U':
                    var offset = arguments.ReadUInt16();
                    answer.Write(Setup, offset, arguments.ReadUInt16());
                    break;
                case 'o':
                    answer.Write(Memory, arguments.ReadUInt16(), 2);
                    break;
                case 'z':
                    var address = arguments.ReadUInt16();
                    arguments.Read(Memory, address, 2);
                    answer.Write(s_Ack);
                    break;
                case 'a':
                    var range = arguments.ReadByte();
                    answer.Write(Rms(range));
                    answer.Write(Rms(range) / 2);
                    break;
                case 'E':
                    Events.Add(arguments.ReadBytes(1000));
                    answer.Write(s_Ack);
                    break;
                case 'n':
                case 'l':
                    arguments.Read(Setup, order == 'n' ? 16 : 58, 2);
                    answer.Write(s_Ack);
                    break;
                case 'M':
                    arguments.Read(Setup, 34 + 6 * arguments.ReadByte(), 6);
                    answer.Write(s_Ack);
                    break;
                default:
                    return;
            }
            Reply(s_MeasuringBoard, order, content.ToArray());
        }

        private void ChargerBoard(byte order, BinaryReader arguments)
        {
            var content = new MemoryStream();
            var answer = new BinaryWriter(content);
            switch ((char)order)
            {
                case 'V':
                    answer.Write(Encoding.ASCII.GetBytes(ChargerBoardIdentity));
                    break;
                case 'm':
                    // Records: 16-bit value id (its top 4 bits give the type), then the value.
                    answer.Write((ushort)0x3000);
                    answer.Write(BatteryPercent);
                    answer.Write((ushort)0x4009);
                    answer.Write(ChargingStatus);
                    answer.Write((ushort)0x403E);
                    answer.Write(PowerKeyPresses);
                    break;
                case 'A':
                    PowerLines = arguments.ReadByte();
                    answer.Write(s_Ack);
                    break;
                case 'a':
                    answer.Write(PowerLines);
                    break;
                case 'E':
                    ChargerEvents.Add(arguments.ReadBytes(1000));
                    answer.Write(s_Ack);
                    break;
                default:
                    return;
            }
            Reply(s_ChargerBoard, order, content.ToArray());
        }

        private void Reply(byte node, byte order, byte[] content) => Send(FamiliesA.IbBoards.Frame(node, s_Computer, order, content));
    }
}
