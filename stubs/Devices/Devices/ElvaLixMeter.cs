// Stand-in for a meter built of boards on the ElvaLix (IB) protocol, such as the MIC-2511: the
// boards share one line and each answers the frames addressed to it. A frame is the signature
// AB CD, its whole length (16 bits, low byte first), sender, receiver, the order byte, its
// arguments and the CRC of everything before it. A board answers with sender and receiver swapped,
// the order echoed and then: 'V' its identification text, 'm' its measurement records (16-bit id,
// low byte first, then the value in the width the id's top hex digit gives), 'E' an event (stored;
// RESET_ERRORS 0x7004 drops the error records, ids 0x5xxx) confirmed by ACK 0x06, 'p' 'S' id state
// sets a state and 'p' 's' id returns it. Other orders are refused with NAck 0x15.
using System.Text;

namespace Stubs.Devices.Devices
{
    public sealed class ElvaLixMeter : SerialDevice
    {
        public sealed class Board
        {
            public string Identification { get; set; }

            /// <summary>
            /// Measurement records by id, each value in its wire form.
            /// </summary>
            public SortedDictionary<ushort, byte[]> Records { get; } = new SortedDictionary<ushort, byte[]>();

            public List<byte[]> Events { get; } = new List<byte[]>();

            public Dictionary<byte, byte> States { get; } = new Dictionary<byte, byte>();
        }

        public Dictionary<byte, Board> Boards { get; } = new Dictionary<byte, Board>();

        protected override int Handle(byte[] received)
        {
            var length = FamiliesA.IbBoards.FrameLength(received);
            if (length <= 0 || !Boards.TryGetValue(received[5], out var board))
            {
                return Math.Abs(length);
            }

            var order = received[6];
            var arguments = received.Skip(7).Take(length - 9).ToArray();
            var content = new List<byte>();
            switch ((char)order)
            {
                case 'V':
                    content.AddRange(Encoding.ASCII.GetBytes(board.Identification));
                    break;
                case 'm':
                    foreach (var record in board.Records)
                    {
                        content.AddRange(BitConverter.GetBytes(record.Key));
                        content.AddRange(record.Value);
                    }
                    break;
                case 'E':
                    board.Events.Add(arguments);
                    if (BitConverter.ToUInt16(arguments, 0) == 0x7004)
                    {
                        foreach (var error in board.Records.Keys.Where(id => id >> 12 == 5).ToList())
                        {
                            board.Records.Remove(error);
                        }
                    }
                    content.Add(0x06);
                    break;
                case 'p' when arguments[0] == 'S':
                    board.States[arguments[1]] = arguments[2];
                    content.Add(0x06);
                    break;
                case 'p' when arguments[0] == 's':
                    content.Add(board.States.TryGetValue(arguments[1], out var state) ? state : (byte)0);
                    break;
                default:
                    content.Add(0x15);
                    break;
            }

            Send(FamiliesA.IbBoards.Frame(received[5], received[4], order, content));
            return length;
        }
    }
}
