// Stand-in for the boards that share one serial line (115200 8E1) and speak the IB protocol of the
// EVSE-100 and FT-01 testers: a frame is the signature AB CD, its whole length (16 bits, low byte
// first), sender and receiver address, the payload and a CRC-16 (polynomial 0x1021, start 0) of
// the rest, low byte first. The first payload byte is the order; the answer repeats it with the
// addresses swapped. Each board answers the frames addressed to it. FrameLength and Frame read and
// build the IB frames of the other IB stand-ins as well (ElvaLix, IB, MIC-2511 and MPI-51x meters).
namespace Stubs.Devices.FamiliesA
{
    public sealed class IbBoards : SerialDevice
    {
        public IbBoards(params IbBoard[] boards)
        {
            Boards = boards.ToDictionary(x => x.Address);
        }

        public Dictionary<byte, IbBoard> Boards { get; }

        /// <summary>
        /// The length of the whole IB frame received begins with; 0 while it is incomplete, and
        /// minus the bytes to drop when its first byte starts no frame (-1) or its CRC is wrong.
        /// </summary>
        public static int FrameLength(byte[] received)
        {
            if (received[0] != 0xAB || received.Length > 1 && received[1] != 0xCD)
            {
                return -1;
            }
            if (received.Length < 4)
            {
                return 0;
            }
            var length = received[2] | received[3] << 8;
            if (length < 9)
            {
                return -1;
            }
            if (received.Length < length)
            {
                return 0;
            }
            return Devices.Crc16.Check(received, 0, length - 2) ? length : -length;
        }

        /// <summary>
        /// The IB frame from sender to receiver with the order, its content and the CRC.
        /// </summary>
        public static byte[] Frame(byte sender, byte receiver, byte order, IEnumerable<byte> content)
        {
            var frame = new List<byte> { 0xAB, 0xCD, 0, 0, sender, receiver, order };
            frame.AddRange(content);
            frame[2] = (byte)(frame.Count + 2);
            frame[3] = (byte)(frame.Count + 2 >> 8);
            return Devices.Crc16.Seal(frame, 0);
        }

        protected override int Handle(byte[] received)
        {
            var length = FrameLength(received);
            if (length <= 0)
            {
                return -length;
            }
            if (Boards.TryGetValue(received[5], out var board))
            {
                var payload = received.Skip(6).Take(length - 8).ToArray();
                var content = board.Answer(payload);
                if (content != null)
                {
                    Send(Frame(received[5], received[4], payload[0], content));
                }
            }
            return length;
        }
    }

    /// <summary>
    /// One board of the IB line: identification text, EEPROM words ('o' read, 'z' write), setup
    /// block ('U' read; next calibration day 'n' and last calibration day 'l' counted from 2000),
    /// service orders ('K'), events ('E', one event record with its measure type and parameter
    /// records) and the measurement records it reports ('m'). A record is a 16-bit identifier whose
    /// top four bits give the value type, then the value.
    /// </summary>
    public class IbBoard
    {
        public const ushort State = 0x4008, TimeOfWorking = 0x6001, ErrorAdjustmentMode = 0x5019;
        public const ushort EventAdjustmentMode = 0x7002, EventUserMode = 0x7003, EventResetErrors = 0x7004, EventInit = 0x700E;
        public const ushort EventRelayOn = 0x7014, EventRelayOff = 0x7015, EventRelayCheck = 0x7016, EventResetAll = 0x7017;
        public const ushort EventMeasureScale = 0x7019, EventMeasureNoScale = 0x701A, EventIoOn = 0x701B, EventIoOff = 0x701C, EventIoCheck = 0x701D;

        private static readonly int[] s_Sizes = { 4, 2, 2, 1, 1, 1, 4, 1, 1, 4, -1, 1 };
        private uint m_TimeOfWorking = 1000;

        /// <param name="address">Address of the board on the line.</param>
        /// <param name="identification">Identification text: serial, version, tag, name, hardware.</param>
        /// <param name="setupSize">Bytes of the setup block.</param>
        /// <param name="checkIdentifiers">Record identifiers echoing the index and state of a relay or state check.</param>
        public IbBoard(byte address, string identification, int setupSize, ushort checkIndex, ushort checkState)
        {
            Address = address;
            Identification = identification;
            Setup = new byte[setupSize];
            CheckIndex = checkIndex;
            CheckState = checkState;
        }

        public byte Address { get; }

        public string Identification { get; set; }

        public byte[] Memory { get; } = new byte[32768];

        public byte[] Setup { get; }

        /// <summary>
        /// Where the setup block keeps the next calibration day, the last one following it.
        /// </summary>
        public int CalibrationDaysOffset { get; set; }

        public ushort CheckIndex { get; }

        public ushort CheckState { get; }

        public bool AdjustmentMode { get; private set; }

        public bool[] Relays { get; } = new bool[64];

        public bool[] Ios { get; } = new bool[128];

        /// <summary>
        /// Records reported with every measurement answer, by identifier.
        /// </summary>
        public Dictionary<ushort, object> Reported { get; } = new Dictionary<ushort, object>();

        /// <summary>
        /// Every event received, as identifier and value of its event record.
        /// </summary>
        public List<KeyValuePair<ushort, object>> Events { get; } = new List<KeyValuePair<ushort, object>>();

        /// <summary>
        /// The records answering a range measurement (scaled or not) of the given range.
        /// </summary>
        public Func<byte, bool, Dictionary<ushort, object>> RangeMeasurement { get; set; } = (range, scaled) => new Dictionary<ushort, object>();

        /// <summary>
        /// What the board does on an event other than mode, relay, state and range events.
        /// </summary>
        public Action<ushort, object> OtherEvent { get; set; }

        private readonly Dictionary<ushort, object> m_Answer = new Dictionary<ushort, object>();

        public byte[] Answer(byte[] payload)
        {
            switch ((char)payload[0])
            {
                case 'V':
                    return System.Text.Encoding.ASCII.GetBytes(Identification);
                case 'o':
                    return Memory.Skip(BitConverter.ToUInt16(payload, 1)).Take(2).ToArray();
                case 'z':
                    Array.Copy(payload, 3, Memory, BitConverter.ToUInt16(payload, 1), 2);
                    return new byte[] { 0x06 };
                case 'U':
                    return Setup.Skip(BitConverter.ToUInt16(payload, 1)).Take(BitConverter.ToUInt16(payload, 3)).ToArray();
                case 'n':
                case 'l':
                    Array.Copy(payload, 1, Setup, CalibrationDaysOffset + (payload[0] == 'n' ? 0 : 2), 2);
                    return new byte[] { 0x06 };
                case 'E':
                    OnEvent(Decode(payload.Skip(1).ToArray()));
                    return new byte[] { 0x06 };
                case 'm':
                    m_TimeOfWorking += 100;
                    var records = new Dictionary<ushort, object>(Reported) { [State] = (byte)(AdjustmentMode ? 1 : 0), [TimeOfWorking] = m_TimeOfWorking };
                    foreach (var pair in m_Answer)
                    {
                        records[pair.Key] = pair.Value;
                    }
                    return Encode(records);
                default:
                    return new byte[] { 0x06 };
            }
        }

        private void OnEvent(List<KeyValuePair<ushort, object>> records)
        {
            var record = records.First(x => x.Key >> 12 == 7);
            var (id, value) = (record.Key, record.Value);
            Events.Add(record);
            m_Answer.Clear();
            switch (id)
            {
                case EventAdjustmentMode: AdjustmentMode = true; return;
                case EventUserMode: case EventInit: AdjustmentMode = false; return;
                case EventResetErrors: return;
            }
            if (id < EventRelayOn || id > EventIoCheck)
            {
                OtherEvent?.Invoke(id, value);
                return;
            }
            if (!AdjustmentMode)
            {
                m_Answer[ErrorAdjustmentMode] = (byte)0;
                return;
            }
            var index = Convert.ToInt32(value);
            switch (id)
            {
                case EventRelayOn: case EventRelayOff: Relays[index] = id == EventRelayOn; break;
                case EventIoOn: case EventIoOff: Ios[index] = id == EventIoOn; break;
                case EventRelayCheck: case EventIoCheck:
                    m_Answer[CheckIndex] = (byte)index;
                    m_Answer[CheckState] = (byte)((id == EventRelayCheck ? Relays[index] : Ios[index]) ? 1 : 0);
                    break;
                case EventResetAll: Array.Clear(Relays, 0, Relays.Length); Array.Clear(Ios, 0, Ios.Length); break;
                case EventMeasureScale: case EventMeasureNoScale:
                    foreach (var pair in RangeMeasurement((byte)index, id == EventMeasureScale))
                    {
                        m_Answer[pair.Key] = pair.Value;
                    }
                    break;
            }
        }

        private static List<KeyValuePair<ushort, object>> Decode(byte[] data)
        {
            var records = new List<KeyValuePair<ushort, object>>();
            for (var i = 0; i + 2 <= data.Length;)
            {
                var id = BitConverter.ToUInt16(data, i);
                var type = id >> 12;
                i += 2;
                var size = type == 10 ? 2 + BitConverter.ToUInt16(data, i) : s_Sizes[type];
                object value = type == 0 ? BitConverter.ToSingle(data, i) : size == 1 ? data[i] : size == 2 ? BitConverter.ToUInt16(data, i) : (object)BitConverter.ToUInt32(data, i);
                records.Add(new KeyValuePair<ushort, object>(id, value));
                i += size;
            }
            return records;
        }

        private static byte[] Encode(Dictionary<ushort, object> records)
        {
            var result = new List<byte>();
            foreach (var pair in records)
            {
                result.AddRange(BitConverter.GetBytes(pair.Key));
                switch (pair.Value)
                {
                    case float f: result.AddRange(BitConverter.GetBytes(f)); break;
                    case byte b: result.Add(b); break;
                    case ushort u: result.AddRange(BitConverter.GetBytes(u)); break;
                    case short s: result.AddRange(BitConverter.GetBytes(s)); break;
                    case uint u: result.AddRange(BitConverter.GetBytes(u)); break;
                    case int n: result.AddRange(BitConverter.GetBytes(n)); break;
                }
            }
            return result.ToArray();
        }
    }
}
