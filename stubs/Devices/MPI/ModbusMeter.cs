// Stand-in for an MPI-530 / MPI-535 / MPI-536 / MPI-540 installation meter on its serial line, a
// Modbus RTU slave: functions 3 (read holding registers), 6 (write one) and 16 (write several);
// another function is answered with exception 1, a register outside the map with exception 2, a
// frame for another slave or with a wrong CRC is ignored. Writing the function-code register (7)
// runs an order: 0x0AA0/0x0AA1 read/store the serial number (registers 12-14), 0xC0F0/0xC0F1
// load/store the calibration slot named in register 6 through registers 0-5 (coefficients A, B, C
// as floats, high word first), 0xC0F2 puts the all-calibrated flag in register 15, 0x0001 (pre
// measurement) gives the knob position in register 106, 0x0F00 in map 1012 stage 2 measures the
// battery (doubles in 1100, 1104, 1108). Register 109 shows the progress of the order, 100 when done.
namespace Stubs.Devices.MPI
{
    public sealed class ModbusMeter : SerialDevice
    {
        private const int s_Registers = 8192;
        private readonly ushort[] m_Registers = new ushort[s_Registers];

        public ModbusMeter(byte slave, string identity, ushort slots)
        {
            Slave = slave;
            for (var i = 0; i < 8; i++)
            {
                m_Registers[111 + i] = (ushort)(Byte(identity, 2 * i) << 8 | Byte(identity, 2 * i + 1));
            }
            for (ushort i = 0; i < slots; i++)
            {
                Slots[i] = null;
            }
        }

        public byte Slave { get; }

        public string SerialNumber { get; set; } = "000000";

        /// <summary> Calibration slots by identifier: A, B, C; null until calibrated. </summary>
        public Dictionary<ushort, float[]> Slots { get; } = new Dictionary<ushort, float[]>();

        public byte Knob { get; set; } = 3;

        public double BatteryVolts { get; set; } = 5.6;

        public ushort this[int register] => m_Registers[register];

        protected override int Handle(byte[] r)
        {
            if (r.Length < 8)
            {
                return 0;
            }
            var length = r[1] == 16 ? (r.Length < 7 ? 0 : 9 + r[6]) : 8;
            if (length == 0 || r.Length < length)
            {
                return 0;
            }
            if (r[0] != Slave || !MpiCrc.Ends(MpiCrc.Modbus, r, 0, length - 2))
            {
                return length;
            }
            var address = r[2] << 8 | r[3];
            var value = r[4] << 8 | r[5];
            switch (r[1])
            {
                case 3 when address + value <= s_Registers:
                    Reply(new byte[] { Slave, 3, (byte)(2 * value) }.Concat(Enumerable.Range(address, value).SelectMany(i => new[] { (byte)(m_Registers[i] >> 8), (byte)m_Registers[i] })).ToArray());
                    break;
                case 6 when address < s_Registers:
                    Write(address, (ushort)value);
                    Reply(r.Take(6).ToArray());
                    break;
                case 16 when address + value <= s_Registers:
                    for (var i = 0; i < value; i++)
                    {
                        Write(address + i, (ushort)(r[7 + 2 * i] << 8 | r[8 + 2 * i]));
                    }
                    Reply(r.Take(6).ToArray());
                    break;
                case 3:
                case 6:
                case 16:
                    Reply(Slave, (byte)(r[1] | 0x80), 2);
                    break;
                default:
                    Reply(Slave, (byte)(r[1] | 0x80), 1);
                    break;
            }
            return length;
        }

        private void Write(int register, ushort value)
        {
            m_Registers[register] = value;
            if (register != 7)
            {
                return;
            }
            var slot = m_Registers[6];
            switch (value)
            {
                case 0x0AA0:
                    SetBytes(12, SerialNumber.Select(x => (byte)x).ToArray());
                    break;
                case 0x0AA1:
                    SerialNumber = new string(Enumerable.Range(0, 6).Select(i => (char)Byte(m_Registers, 12, i)).ToArray());
                    break;
                case 0xC0F0 when Slots.ContainsKey(slot):
                    SetBytes(0, (Slots[slot] ?? new float[3]).SelectMany(x => BitConverter.GetBytes(x).Reverse()).ToArray());
                    break;
                case 0xC0F1 when Slots.ContainsKey(slot):
                    Slots[slot] = Enumerable.Range(0, 3).Select(i => BitConverter.ToSingle(Enumerable.Range(4 * i, 4).Select(j => Byte(m_Registers, 0, j)).Reverse().ToArray(), 0)).ToArray();
                    break;
                case 0xC0F2:
                    m_Registers[15] = (ushort)(Slots.Values.All(x => x != null) ? 0x0100 : 0);
                    break;
                case 0x0001:
                    m_Registers[106] = Knob;
                    break;
                case 0x0F00 when m_Registers[8] == 1012 && m_Registers[4004] == 2:
                    SetBytes(1100, new[] { BatteryVolts * 100, BatteryVolts, 2 }.SelectMany(x => BitConverter.GetBytes(x).Reverse()).ToArray());
                    break;
            }
            m_Registers[109] = 100;
        }

        private void SetBytes(int register, byte[] bytes)
        {
            for (var i = 0; i < bytes.Length; i += 2)
            {
                m_Registers[register + i / 2] = (ushort)(bytes[i] << 8 | bytes[i + 1]);
            }
        }

        private static byte Byte(string text, int index) => index < text.Length ? (byte)text[index] : (byte)0;

        private static byte Byte(ushort[] registers, int first, int index) => (byte)(registers[first + index / 2] >> (index % 2 == 0 ? 8 : 0));

        /// <summary> How many of the next answers go out with a broken CRC, as on a noisy line. </summary>
        public int CorruptAnswers { get; set; }

        private void Reply(params byte[] frame)
        {
            var answer = MpiCrc.Append(MpiCrc.Modbus, frame);
            if (CorruptAnswers > 0)
            {
                CorruptAnswers--;
                answer[answer.Length - 1] ^= 0xFF;
            }
            Send(answer);
        }
    }
}
