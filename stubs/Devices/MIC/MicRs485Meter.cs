// Stand-in for a MIC-RS485 insulation meter: a Modbus RTU slave (address 1; CRC-16 0xA001 from
// 0xFFFF, low byte first) with holding registers read by function 3 and written by 6 (or 16). The
// name is in registers 0..7 (two characters each, first in the high byte); 0x00CA selects the
// measurement (1: Riso at 500 V, 2: at 1000 V); writing 0x019A starts it (0..2) at that voltage or
// stops it (3: high voltage off); the result is in 0x01F4 (R, MOhm), 0x01F6 (U, V), 0x01F8 (I, uA),
// floats of two registers, most significant byte first. A frame for another slave or with a wrong CRC
// is ignored; a register outside the map is answered with exception 2.
using System.Text;
using Stubs.Devices.MPI;

namespace Stubs.Devices.MIC
{
    public sealed class MicRs485Meter : SerialDevice
    {
        public const byte Slave = 1;
        private readonly ushort[] m_Registers = new ushort[0x300];

        public MicRs485Meter(string identity = "MIC-RS485 1.04")
        {
            var name = Encoding.ASCII.GetBytes(identity.PadRight(16, '\0'));
            for (var i = 0; i < 8; i++)
            {
                m_Registers[i] = (ushort)(name[2 * i] << 8 | name[2 * i + 1]);
            }
        }

        public float InsulationResistance { get; set; } = 1500f;
        public ushort TestVoltage { get; private set; }

        protected override int Handle(byte[] r)
        {
            if (r.Length < 7)
            {
                return 0;
            }
            var length = r[1] == 16 ? 9 + r[6] : 8;
            if (r.Length < length)
            {
                return 0;
            }
            if (r[0] != Slave || !MpiCrc.Ends(MpiCrc.Modbus, r, 0, length - 2))
            {
                return length;
            }
            int address = r[2] << 8 | r[3], value = r[4] << 8 | r[5];
            if (address + (r[1] == 6 ? 1 : value) > m_Registers.Length)
            {
                Answer(Slave, (byte)(r[1] | 0x80), 2);
            }
            else if (r[1] == 3)
            {
                Answer(new byte[] { Slave, 3, (byte)(2 * value) }.Concat(m_Registers.Skip(address).Take(value).SelectMany(w => new[] { (byte)(w >> 8), (byte)w })).ToArray());
            }
            else
            {
                for (var i = 0; i < (r[1] == 6 ? 1 : value); i++)
                {
                    Write(address + i, r[1] == 6 ? value : r[7 + 2 * i] << 8 | r[8 + 2 * i]);
                }
                Answer(r.Take(6).ToArray());
            }
            return length;
        }

        private void Write(int address, int value)
        {
            m_Registers[address] = (ushort)value;
            if (address == 0x019A)
            {
                TestVoltage = value == 3 ? (ushort)0 : (ushort)(500 * m_Registers[0x00CA]);
                var current = TestVoltage / InsulationResistance;
                var result = new[] { TestVoltage == 0 ? float.NaN : InsulationResistance, TestVoltage, current }
                    .SelectMany(f => BitConverter.GetBytes(f).Reverse()).ToArray();
                for (var i = 0; i < 6; i++)
                {
                    m_Registers[0x01F4 + i] = (ushort)(result[2 * i] << 8 | result[2 * i + 1]);
                }
            }
        }

        private void Answer(params byte[] frame) => Send(MpiCrc.Append(MpiCrc.Modbus, frame));
    }
}
