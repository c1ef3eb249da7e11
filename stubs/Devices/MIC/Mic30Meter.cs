// Stand-ins for the MIC-30 / MIC-10 and the MIC-2510 / MIC-2505 insulation meters: the Eeprom
// protocol of MicMeter with the calibration orders of these families. Both answer 'A' channel with the
// raw reading of an input (channels 48/49: the battery), 'B' channel with its average and rms, 'Y' / 'Q'
// switch the continuity current source on / off and 'K' 0x31 resets the diagnostic timers.
// - MIC-30: 'U' voltage sets the high voltage (0 switches it off); numbers in memory little-endian,
//   calibration block 0x00..0x99 guarded by the CRC at 0x9A, serial number at 0x80.
// - MIC-2510: 'H' / 'L' voltage set the high voltage for the voltage / current calibration, 'Q' also
//   switches the high voltage off; numbers big-endian, block 0x00..0xB1, CRC at 0xB2, serial at 0x98.

namespace Stubs.Devices.MIC
{
    public class Mic30Meter : MicMeter
    {
        public Mic30Meter(string identity = "MIC-30 1.12", string serial = "CD5678")
            : this(identity, false, 0x99, 0x9A, 0x80, serial)
        {
            Lengths['U'] = 5;
        }

        protected Mic30Meter(string identity, bool bigEndian, int crcEnd, int crcAddress, int serialAddress, string serial)
            : base(identity, bigEndian, 0x00, crcEnd, crcAddress)
        {
            StoreSerial(serial, serialAddress);
            Lengths['A'] = Lengths['B'] = Lengths['K'] = 4;
            Lengths['Q'] = Lengths['Y'] = 3;
        }

        public bool ContinuitySource { get; private set; }
        public float BatteryBits { get; set; } = 1100f;

        protected override byte[] Execute(byte[] request)
        {
            switch ((char)request[0])
            {
                case 'U':
                    TestVoltage = (ushort)(request[1] | request[2] << 8);
                    return new[] { Ack };
                case 'A':
                    return Number(request[1] == 48 || request[1] == 49 ? BatteryBits : TestVoltage);
                case 'B':
                    return Number(TestVoltage, TestVoltage);
                case 'Q':
                case 'Y':
                    ContinuitySource = request[0] == 'Y';
                    return new[] { Ack };
                case 'K':
                    return new[] { Ack };
                default:
                    return base.Execute(request);
            }
        }
    }

    public sealed class Mic2510Meter : Mic30Meter
    {
        public Mic2510Meter(string identity = "MIC-2510 1.07", string serial = "EF9012")
            : base(identity, true, 0xB1, 0xB2, 0x98, serial)
        {
            Lengths['H'] = Lengths['L'] = 5;
        }

        protected override byte[] Execute(byte[] request)
        {
            switch ((char)request[0])
            {
                case 'H':
                case 'L':
                    TestVoltage = (ushort)(request[1] | request[2] << 8);
                    return new[] { Ack };
                case 'Q':
                    TestVoltage = 0;
                    return base.Execute(request);
                default:
                    return base.Execute(request);
            }
        }
    }
}
