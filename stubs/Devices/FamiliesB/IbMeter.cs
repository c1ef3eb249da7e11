// Stand-in for the meters built of boards on the IB (ElvaLix) protocol: the PVM-1530 (measuring
// board at address 3, charger/USB board at 2) and the TDR-43x (measuring board at 7). A frame is
// AB CD, its whole length (16 bits, low byte first), sender, receiver, order, arguments and the CRC
// of all before it; a board answers with the addresses swapped, the order echoed and: 'V' its
// identification (serial 0-5, version 6-8, mode 9 - 'B' in the bootloader -, model 10-16,
// hardware 18-21, on the TDR-43x 17-20), 'm' its measurement records (16-bit id, low byte
// first, and the value in the
// width the id's top hex digit gives), 'g' start size column a slice of one column of its last
// measurement series (start in values, size in bytes), 'o' address a memory word, 'U' offset size
// a slice of its setup block, and ACK 0x06 to 'z' address word (memory write), 'E' event records
// (kept), 'L' days / 'l' days and 'n' days (days since 2000 of the last and next calibration, kept
// in the setup block where the board keeps them), 'C' command float and 'K' service orders; 'C' 7
// (GO) answers with the board's echo samples (16-bit) instead. Other orders get NAck 0x15.
using System.Text;

namespace Stubs.Devices.FamiliesB
{
    public sealed class IbMeter : SerialDevice
    {
        public sealed class Board
        {
            public string Identification { get; set; }

            public SortedDictionary<ushort, byte[]> Records { get; } = new SortedDictionary<ushort, byte[]>();

            public byte[] Memory { get; } = new byte[0x8000];

            public byte[] Setup { get; } = new byte[264];

            /// <summary>
            /// Where the setup block keeps the days of the last and the next calibration.
            /// </summary>
            public (int Last, int Next) CalibrationDays { get; set; } = (24, 26);

            public short[] Echo { get; set; } = new short[0];

            /// <summary>
            /// The columns (from 1) of the last measurement series.
            /// </summary>
            public Dictionary<byte, float[]> Series { get; } = new Dictionary<byte, float[]>();

            /// <summary>
            /// Arguments of every 'E', 'C' and 'K' order, with the order in front.
            /// </summary>
            public List<byte[]> Orders { get; } = new List<byte[]>();

            public void Put(ushort id, float value) => Records[id] = BitConverter.GetBytes(value);

            public void Put(ushort id, byte value) => Records[id] = new[] { value };

            public void Put(ushort id, ushort value) => Records[id] = BitConverter.GetBytes(value);
        }

        public Dictionary<byte, Board> Boards { get; } = new Dictionary<byte, Board>();

        protected override int Handle(byte[] received)
        {
            var length = FamiliesA.IbBoards.FrameLength(received);
            if (length <= 0 || !Boards.TryGetValue(received[5], out var board))
            {
                return Math.Abs(length);
            }
            var order = (char)received[6];
            var arguments = received.Skip(7).Take(length - 9).ToArray();
            var address = arguments.Length >= 2 ? arguments[0] | arguments[1] << 8 : 0;
            byte[] content;
            switch (order)
            {
                case 'V':
                    content = Encoding.ASCII.GetBytes(board.Identification);
                    break;
                case 'm':
                    content = board.Records.SelectMany(r => BitConverter.GetBytes(r.Key).Concat(r.Value)).ToArray();
                    break;
                case 'g':
                    content = (board.Series.TryGetValue(arguments[4], out var series) ? series : new float[0]).Skip(address).SelectMany(BitConverter.GetBytes).Take(arguments[2] | arguments[3] << 8).ToArray();
                    break;
                case 'o':
                    content = board.Memory.Skip(address).Take(2).ToArray();
                    break;
                case 'U':
                    content = board.Setup.Skip(address).Take(arguments[2] | arguments[3] << 8).ToArray();
                    break;
                case 'z':
                    Array.Copy(arguments, 2, board.Memory, address, 2);
                    content = new byte[] { 0x06 };
                    break;
                case 'L':
                case 'l':
                case 'n':
                    Array.Copy(arguments, 0, board.Setup, order == 'n' ? board.CalibrationDays.Next : board.CalibrationDays.Last, 2);
                    content = new byte[] { 0x06 };
                    break;
                case 'C' when arguments[0] == 7:
                    content = board.Echo.SelectMany(BitConverter.GetBytes).ToArray();
                    break;
                case 'E':
                case 'C':
                case 'K':
                    board.Orders.Add(received.Skip(6).Take(length - 8).ToArray());
                    content = new byte[] { 0x06 };
                    break;
                default:
                    content = new byte[] { 0x15 };
                    break;
            }
            Send(FamiliesA.IbBoards.Frame(received[5], received[4], received[6], content));
            return length;
        }
    }
}
