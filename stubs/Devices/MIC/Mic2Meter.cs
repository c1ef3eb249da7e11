// Stand-in for a MIC-2 / MIC-5 (ObvoLix) insulation meter: the Eeprom protocol of MicMeter with the
// orders of this family. 'V' answers 18 characters (the MIC-5: 16); the 256 bytes of calibration
// memory are read in blocks by 'O' address 0 size, erased in halves by 'K' half (0xFF), written by
// 'Z' address 0 length data; 'o' address answers four bytes of memory. 'R' volts (float) sets the
// high voltage, 'P' 3 type selects the measurement (1: Riso at 500 V, 2: at 1000 V) and 'M' mode
// starts it at that voltage, 'S' 1 stops it (high voltage off), 'T' answers the measurement: two
// header bytes, R (MOhm), U (V), I (uA) as floats, two spare bytes. 'A' channel answers a raw ADC
// word, 'b' / 'D' set the gate and the DAC, 'B' p1 p2 measures an input (a float and a spare byte).
// Numbers are little-endian; the block 0x00..0xAF (other models 0x00..0x87) is guarded by the CRC at
// 0xF6, the serial number (32-bit) is at 0xFA.
namespace Stubs.Devices.MIC
{
    public sealed class Mic2Meter : MicMeter
    {
        private readonly int m_IdentityLength;
        private byte m_MeasureType;

        public Mic2Meter(string identity, int identityLength = 18, uint serial = 123456, int crcEnd = 0xAF)
            : base(identity, false, 0x00, crcEnd, 0xF6)
        {
            m_IdentityLength = identityLength;
            BitConverter.GetBytes(serial).CopyTo(Memory, 0xFA);
            Lengths['T'] = 3;
            Lengths['K'] = Lengths['M'] = Lengths['S'] = Lengths['A'] = 4;
            Lengths['b'] = Lengths['D'] = Lengths['B'] = Lengths['P'] = 5;
            Lengths['O'] = 6;
            Lengths['R'] = 7;
        }

        protected override int IdentityLength => m_IdentityLength;

        protected override int Handle(byte[] received)
        {
            if (received[0] == 'Z' && received.Length >= 4)
            {
                Lengths['Z'] = 6 + received[3];
            }
            return base.Handle(received);
        }

        protected override byte[] Execute(byte[] request)
        {
            switch ((char)request[0])
            {
                case 'o':
                    return Memory.Skip(request[1] | request[2] << 8).Take(4).ToArray();
                case 'O':
                    return Memory.Skip(request[1]).Take(request[3]).ToArray();
                case 'K':
                    Array.Copy(Enumerable.Repeat((byte)0xFF, 0x80).ToArray(), 0, Memory, request[1] * 0x80, 0x80);
                    return new[] { Ack };
                case 'Z':
                    Array.Copy(request, 4, Memory, request[1], request[3]);
                    return new[] { Ack };
                case 'R':
                    TestVoltage = (ushort)BitConverter.ToSingle(request, 1);
                    return new[] { Ack };
                case 'P':
                    m_MeasureType = request[1] == 3 ? request[2] : m_MeasureType;
                    return new[] { Ack };
                case 'M':
                    TestVoltage = m_MeasureType == 1 ? (ushort)500 : m_MeasureType == 2 ? (ushort)1000 : (ushort)0;
                    return new byte[] { Ack, 0, 0 };
                case 'S':
                    TestVoltage = 0;
                    return new[] { Ack };
                case 'T':
                    var resistance = TestVoltage == 0 ? float.NaN : InsulationResistance;
                    return new byte[] { 0, 0 }.Concat(Float(resistance, TestVoltage, TestVoltage / InsulationResistance)).Concat(new byte[2]).ToArray();
                case 'A':
                    return new byte[] { 0xC4, 0x09 };
                case 'B':
                    return Float(TestVoltage).Concat(new byte[1]).ToArray();
                case 'b':
                case 'D':
                    return new[] { Ack };
                default:
                    return base.Execute(request);
            }
        }
    }
}
