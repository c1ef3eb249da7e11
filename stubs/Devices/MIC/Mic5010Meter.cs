// Stand-in for the MIC-5010 family of insulation meters (MIC-5010, MIC-5005, MIC-10k1, MIC-5050, the
// MP-10 and the MIC-15k1): the Eeprom protocol of MicMeter with the measuring orders prefixed 'F':
// 'F' 'm' voltage(lo, hi) trim sets the high voltage (0: off), 'F' 'e' measures and answers the
// voltage, the DAC setting and the current (uA) through the insulation twice, as floats padded to
// 16 bytes, 'F' 'f' answers the continuity resistance + and - (the MIC-15k1 answers there its WZN
// calibration: capacity and rate), 'F' 'k' / 'l' range track select the voltage / current channel,
// 'F' 'c' range (MIC-15k1) the voltage range, 'F' 'n' resets the relays, 'F' 'g' state drives the
// continuity generator, 'F' 'h' 1 reloads the coefficients, 'F' 'J' enters calibration; 'f' 'C' 0
// answers the supply board's temperature code, 'H' the fifteen service counters (35 words), 'K' 0x31
// resets them. Numbers in memory are little-endian; the calibration block 0x1000..0x10FD is guarded by
// the CRC at 0x10FE, the serial number is at 0x10D0 (MIC-15k1: 0x1800..0x197D, 0x197E, 0x18F4).

namespace Stubs.Devices.MIC
{
    public sealed class Mic5010Meter : MicMeter
    {
        private readonly bool m_Mic15k1;
        private readonly int m_IdentityLength;

        public Mic5010Meter(string identity, int identityLength = 16, bool mic15k1 = false, string serial = "GH3456")
            : base(identity, false, mic15k1 ? 0x1800 : 0x1000, mic15k1 ? 0x197D : 0x10FD, mic15k1 ? 0x197E : 0x10FE)
        {
            m_Mic15k1 = mic15k1;
            m_IdentityLength = identityLength;
            StoreSerial(serial, mic15k1 ? 0x18F4 : 0x10D0);
            Prefixes.Add((byte)'F');
            Prefixes.Add((byte)'f');
            foreach (var order in "efnJ")
            {
                Lengths['F' << 8 | order] = 4;
            }
            Lengths['F' << 8 | 'g'] = Lengths['F' << 8 | 'h'] = Lengths['f' << 8 | 'C'] = 5;
            Lengths['F' << 8 | 'k'] = Lengths['F' << 8 | 'l'] = Lengths['F' << 8 | 'c'] = 6;
            Lengths['F' << 8 | 'm'] = 7;
            Lengths['H'] = 3;
            Lengths['K'] = 4;
        }

        public ushort ServiceCounter { get; private set; } = 12;
        public float ContinuityResistance { get; set; } = 0.25f;
        public ushort TemperatureCode { get; set; } = 40000;

        protected override int IdentityLength => m_IdentityLength;

        protected override byte[] Execute(byte[] request)
        {
            if (request[0] == 'H')
            {
                return Enumerable.Repeat(BitConverter.GetBytes(ServiceCounter), 35).SelectMany(b => b).ToArray();
            }
            if (request[0] == 'K')
            {
                ServiceCounter = 0;
                return new[] { Ack };
            }
            if (request[0] == 'f')
            {
                return BitConverter.GetBytes(TemperatureCode);
            }
            if (request[0] != 'F')
            {
                return base.Execute(request);
            }
            var current = TestVoltage / InsulationResistance;
            switch ((char)request[1])
            {
                case 'm':
                    TestVoltage = (ushort)(request[2] | request[3] << 8);
                    return new[] { Ack };
                case 'e':
                    return Float(TestVoltage, TestVoltage * 4f, current, current);
                case 'f':
                    return m_Mic15k1 ? Float(4.7e-9f, 250f) : Float(ContinuityResistance, ContinuityResistance);
                default:
                    return new[] { Ack };
            }
        }
    }
}
