// Stand-in for a MIC-2501 / MIC-5001 insulation meter (and the measuring board of the MIC-RS), the
// Eeprom protocol of MicMeter with the orders of this family: 'U' (0x55) voltage sets the calibration
// high voltage (0 switches it off), 'H'/'L' dac set the DAC of the high / low voltage converter, 'S'
// type voltage starts a measurement of that type at that voltage, 'M' returns the measurement
// (type, two flag words, U rms, U avg, I rms, I avg, R as little-endian floats), 'A' channel the raw
// reading of an input, 'B' channel its average and rms, 'Q'/'Y' switch the continuity current source
// off/on, 'K' 0x31 resets the diagnostic timers, 'c' sets the LEDs, 'm' 0x0C enters calibration.
// Numbers in memory are big-endian; the calibration block 0x00..0xA9 is guarded by the CRC at 0xAA,
// the serial number (six characters) is at 0x90.

namespace Stubs.Devices.MIC
{
    public class Mic2501Meter : MicMeter
    {
        public const byte BatteryChannel = 48;

        public Mic2501Meter(string identity = "MIC-2501 2.05", string serial = "AB1234")
            : base(identity, true, 0x00, 0xA9, 0xAA)
        {
            StoreSerial(serial, 0x90);
            foreach (var order in new[] { 'U', 'H', 'L', 'c' })
            {
                Lengths[order] = 5;
            }
            foreach (var order in new[] { 'A', 'B', 'K', 'm' })
            {
                Lengths[order] = 4;
            }
            Lengths['Q'] = Lengths['Y'] = Lengths['M'] = 3;
            Lengths['S'] = 6;
        }

        public byte MeasureType { get; private set; }
        public ushort DacHv { get; private set; }
        public ushort DacLv { get; private set; }
        public bool ContinuitySource { get; private set; }
        public bool CalibrationMode { get; private set; }
        public int DiagnosticResets { get; private set; }

        /// <summary> Raw reading of the battery input. </summary>
        public float BatteryBits { get; set; } = 1200f;

        protected override byte[] Execute(byte[] request)
        {
            var value = request.Length > 3 ? (ushort)(request[1] | request[2] << 8) : (ushort)0;
            switch ((char)request[0])
            {
                case 'U':
                    TestVoltage = value;
                    return new[] { Ack };
                case 'H':
                    DacHv = value;
                    return new[] { Ack };
                case 'L':
                    DacLv = value;
                    return new[] { Ack };
                case 'S':
                    MeasureType = request[1];
                    TestVoltage = (ushort)(request[2] | request[3] << 8);
                    return new[] { Ack };
                case 'M':
                    var current = TestVoltage / (InsulationResistance * 1e6f);
                    return new byte[] { MeasureType, 0, 0, 0, 0 }
                        .Concat(Float(TestVoltage, TestVoltage, current, current, TestVoltage == 0 ? float.NaN : InsulationResistance)).ToArray();
                case 'A':
                    return Number(request[1] == BatteryChannel ? BatteryBits : TestVoltage);
                case 'B':
                    return Number(TestVoltage, TestVoltage);
                case 'Q':
                case 'Y':
                    ContinuitySource = request[0] == 'Y';
                    return new[] { Ack };
                case 'K':
                    DiagnosticResets++;
                    return new[] { Ack };
                case 'c':
                    return new[] { Ack };
                case 'm':
                    CalibrationMode = true;
                    return new[] { Ack };
                default:
                    return base.Execute(request);
            }
        }
    }
}
