// Stand-in for a MIC-2511 insulation meter: a measuring board (node 3) and a charger/USB board (node
// 2) on one line, ElvaLix (IB) protocol. A frame is AB CD, its whole length (16 bits, low byte first),
// sender, receiver, the order, its arguments and the CRC-16 (0x1021, start 0, low byte first) of all
// before it; the board answers with the addresses swapped, the order echoed and its content:
// 'V' the identification (serial 6, version 3, a space, "MIC2511", hardware type "2106"), 'm' the
// measurement records (16-bit id, then the value in the width the id's top hex digit gives), 'o'
// address two bytes of memory, 'z' address word stores them (ACK 0x06), 'E' records an event and
// acknowledges it: the measuring board's generator on (0x7012) with a voltage (record 0x000C) drives
// the test voltage, generator off (0x7013) ends it. Other orders are refused (NAck 0x15). The
// measuring board's calibration block 0..509 is guarded by the CRC at 510 (little-endian).
using System.Text;

namespace Stubs.Devices.MIC
{
    public sealed class Mic2511Meter : SerialDevice
    {
        public const byte MeasuringBoard = 3, ChargerBoard = 2;
        private static readonly int[] s_Widths = { 4, 2, 2, 1, 1, 1, 4, 1, 1, 4, 0, 1 };

        public float InsulationResistance { get; set; } = 1500f;
        public float TestVoltage { get; private set; }
        public string Identity { get; set; } = "AB1234105 MIC25112106   ";

        /// <summary> Memory of each board. </summary>
        public Dictionary<byte, byte[]> Memory { get; } = new Dictionary<byte, byte[]> { [MeasuringBoard] = new byte[0x8000], [ChargerBoard] = new byte[0x8000] };

        /// <summary> Event ids each board received, in order. </summary>
        public Dictionary<byte, List<ushort>> Events { get; } = new Dictionary<byte, List<ushort>> { [MeasuringBoard] = new List<ushort>(), [ChargerBoard] = new List<ushort>() };

        public bool CalibrationValid => MicMeter.Crc(Memory[MeasuringBoard], 0, 510) == BitConverter.ToUInt16(Memory[MeasuringBoard], 510);

        protected override int Handle(byte[] r)
        {
            var length = FamiliesA.IbBoards.FrameLength(r);
            if (length <= 0 || !Memory.TryGetValue(r[5], out var memory))
            {
                return Math.Abs(length);
            }
            var board = r[5];
            var arguments = r.Skip(7).Take(length - 9).ToArray();
            var address = arguments.Length >= 2 ? arguments[0] | arguments[1] << 8 : 0;
            byte[] content;
            switch ((char)r[6])
            {
                case 'V':
                    content = Encoding.ASCII.GetBytes(Identity);
                    break;
                case 'm':
                    content = board == MeasuringBoard
                        ? Records((0x0003, Float(TestVoltage)), (0x0009, Float(TestVoltage / InsulationResistance)), (0x0019, Float(TestVoltage == 0 ? float.NaN : InsulationResistance)), (0x4058, new byte[1]), (0x4059, new byte[1]))
                        : Records((0x3008, new byte[1]), (0x4056, new byte[1]), (0x405A, new byte[1]), (0x4009, new byte[1]));
                    break;
                case 'o':
                    content = new[] { memory[address], memory[address + 1] };
                    break;
                case 'z':
                    memory[address] = arguments[2];
                    memory[address + 1] = arguments[3];
                    content = new byte[] { 0x06 };
                    break;
                case 'E':
                    Event(board, arguments);
                    content = new byte[] { 0x06 };
                    break;
                default:
                    content = new byte[] { 0x15 };
                    break;
            }
            Send(FamiliesA.IbBoards.Frame(board, r[4], r[6], content));
            return length;
        }

        private void Event(byte board, byte[] records)
        {
            float? voltage = null;
            for (var i = 0; i + 2 <= records.Length;)
            {
                var id = BitConverter.ToUInt16(records, i);
                var width = s_Widths[id >> 12] > 0 ? s_Widths[id >> 12] : 2 + BitConverter.ToUInt16(records, i + 2);
                if (id == 0x000C)
                {
                    voltage = BitConverter.ToSingle(records, i + 2);
                }
                if (id >> 12 == 7)
                {
                    Events[board].Add(id);
                }
                i += 2 + width;
            }
            if (board == MeasuringBoard && Events[board].LastOrDefault() == 0x7012)
            {
                TestVoltage = voltage ?? TestVoltage;
            }
            if (board == MeasuringBoard && Events[board].LastOrDefault() == 0x7013)
            {
                TestVoltage = 0;
            }
        }

        private static byte[] Float(float value) => BitConverter.GetBytes(value);

        private static byte[] Records(params (ushort Id, byte[] Value)[] records) =>
            records.SelectMany(x => BitConverter.GetBytes(x.Id).Concat(x.Value)).ToArray();
    }
}
