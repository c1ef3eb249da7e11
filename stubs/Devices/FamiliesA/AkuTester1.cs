// Stand-in for the AKUTESTER1 battery tester on its serial line (9600 8E1): identification, EEPROM
// word read ('o') and write ('z'), the settings (control line 'C', current 'I'/'i', voltage 'U'/'u',
// work mode 'M', clock 'T') each confirmed by ACK, battery manager registers ('W'/'R'), and
// measurements of the voltage (0) and current (1) channels. The raw voltage is the set voltage
// while charging, the raw current the set current (negative while discharging); a scaled value is
// A * raw + B with the channel's coefficients from its EEPROM (0x10/0x14 voltage, 0x18/0x1C current).
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class AkuTester1 : CommandMeter
    {
        public AkuTester1()
            : base(0x400)
        {
        }

        public byte WorkMode { get; private set; }

        public float Voltage { get; private set; }

        public float Current { get; private set; }

        public ushort ControlLine { get; private set; }

        public DateTime Clock { get; private set; }

        public byte[] Registers { get; } = new byte[256];

        protected override int RequestLength(byte[] received)
        {
            switch (received[0])
            {
                case 0x56: return 3;
                case (byte)'M': case (byte)'N': case (byte)'S': case (byte)'R': return 4;
                case (byte)'C': case (byte)'i': case (byte)'u': case (byte)'W': case 0x6F: return 5;
                case (byte)'I': case (byte)'U': case 0x7A: return 7;
                case (byte)'T': return 10;
                default: return -1;
            }
        }

        protected override byte[] Answer(byte[] request)
        {
            switch (request[0])
            {
                case 0x56:
                    return WithCrc(Encoding.ASCII.GetBytes("AKUTESTER1 v1.00"));
                case 0x6F:
                    return WithCrc(Memory[BitConverter.ToUInt16(request, 1)], Memory[BitConverter.ToUInt16(request, 1) + 1]);
                case (byte)'R':
                    return WithCrc(Registers[request[1]]);
                case (byte)'N':
                case (byte)'S':
                    var raw = request[1] == 0 ? (WorkMode == 1 ? Voltage : 0f) : WorkMode == 2 ? -Current : WorkMode == 1 ? Current : 0f;
                    var scaled = request[0] == 'N' ? raw : ReadFloat(0x10 + 8 * request[1]) * raw + ReadFloat(0x14 + 8 * request[1]);
                    return WithCrc(BitConverter.GetBytes(scaled));
            }
            switch (request[0])
            {
                case 0x7A: Array.Copy(request, 3, Memory, BitConverter.ToUInt16(request, 1), 2); break;
                case (byte)'C': ControlLine = BitConverter.ToUInt16(request, 1); break;
                case (byte)'I': Current = BitConverter.ToSingle(request, 1); break;
                case (byte)'U': Voltage = BitConverter.ToSingle(request, 1); break;
                case (byte)'M': WorkMode = request[1]; break;
                case (byte)'W': Registers[request[1]] = request[2]; break;
                case (byte)'T': Clock = new DateTime(BitConverter.ToUInt16(request, 1), request[3], request[4], request[5], request[6], request[7]); break;
            }
            return WithCrc(0x06);
        }
    }
}
