// Stand-in for the IRM-1 irradiance meter on its serial line (115200 8E1): adjustment mode,
// identification, EEPROM word read ('O') and write ('z'), and raw or scaled measurements of its
// channels. A scaled value is A * raw + B with the channel's coefficients from its EEPROM
// (A at 8 * (channel - 1), B four bytes later); the average is the raw mean, the RMS 1 % above it.
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class Irm1Meter : CommandMeter
    {
        public Irm1Meter()
            : base(32768)
        {
        }

        public string Identification { get; set; } = "IRM-1 1.02 0042";

        /// <summary>
        /// Raw reading of each channel (1 = irradiance ... 6 = battery).
        /// </summary>
        public float[] Raw { get; } = { 0f, 812f, 230f, 231f, 5f, 6f, 3.7f };

        public bool AdjustmentMode { get; private set; }

        protected override int RequestLength(byte[] received)
        {
            switch (received[0])
            {
                case 0x56: return 3;
                case 0x4D: case 0x41: case 0x42: return 4;
                case 0x4F: return 5;
                case 0x7A: return 7;
                default: return -1;
            }
        }

        protected override byte[] Answer(byte[] request)
        {
            switch (request[0])
            {
                case 0x4D:
                    AdjustmentMode = request[1] == 0x02;
                    return WithCrc(0x02);
                case 0x56:
                    return WithCrc(Encoding.ASCII.GetBytes(Identification));
                case 0x4F:
                    return WithCrc(Memory[BitConverter.ToUInt16(request, 1)], Memory[BitConverter.ToUInt16(request, 1) + 1]);
                case 0x7A:
                    Array.Copy(request, 3, Memory, BitConverter.ToUInt16(request, 1), 2);
                    return WithCrc(0x06);
                case 0x41:
                    return WithCrc(BitConverter.GetBytes(Raw[request[1]]));
                default:
                    var average = ReadFloat(8 * (request[1] - 1)) * Raw[request[1]] + ReadFloat(8 * (request[1] - 1) + 4);
                    return WithCrc(BitConverter.GetBytes(average).Concat(BitConverter.GetBytes(average * 1.01f)).ToArray());
            }
        }
    }
}
