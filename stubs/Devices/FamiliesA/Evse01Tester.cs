// Stand-in for the EVSE-01 EV tester on its serial line (19200 8E1): identification text built
// from its 64-byte memory, saving a memory block, and the path, CP line, PP line and coding
// resistor measurements of the circuit it simulates.
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class Evse01Tester : CommandMeter
    {
        public Evse01Tester()
            : base(64)
        {
            Encoding.ASCII.GetBytes("AB").CopyTo(Memory, 0);
            Memory[2] = 0xD2; // serial 1234
            Memory[3] = 0x04;
            Memory[4] = 23; // PCB week
            Memory[5] = 19; // PCB year
            Memory[6] = 7; // software version
            new byte[] { 2, 5, 1, 2, 2, 0, 2, 3 }.CopyTo(Memory, 8); // calibration date 25.12.2023
        }

        /// <summary>
        /// Resistance of each measured path (three per relay position), in ohms.
        /// </summary>
        public float PathResistance { get; set; } = 0.25f;

        /// <summary>
        /// Resistor on the PP line and the cable current it codes (0 = 63 A ... 3 = 13 A).
        /// </summary>
        public float PpResistance { get; set; } = 680f;

        public byte PpPosition { get; set; } = 3;

        public float CodingResistance { get; set; } = 1500f;

        /// <summary>
        /// A busy tester answers a save with 0x18 and keeps its memory.
        /// </summary>
        public bool Busy { get; set; }

        /// <summary>
        /// Identification: name, prefix, serial, software, PCB week and year, date (ddMMyyyy).
        /// </summary>
        public string Identification =>
            "EVSE-01" + Encoding.ASCII.GetString(Memory, 0, 2) + BitConverter.ToUInt16(Memory, 2).ToString("D4")
            + Memory[6].ToString("D2") + Memory[4].ToString("D2") + Memory[5].ToString("D2")
            + string.Concat(Memory.Skip(8).Take(8).Select(x => x.ToString()));

        protected override int RequestLength(byte[] received)
        {
            switch (received[0])
            {
                case 0x56: case 0x50: case 0x52: case 0x4A: return 3;
                case 0x4D: case 0x49: case 0x4B: case 0x6E: return 4;
                case 0x43: case 0x69: return 7;
                case 0x54: return 8;
                case 0x41: return received.Length < 3 ? int.MaxValue : 5 + received[2];
                default: return -1;
            }
        }

        protected override byte[] Answer(byte[] request)
        {
            switch (request[0])
            {
                case 0x56:
                    return WithCrc(Encoding.ASCII.GetBytes(Identification));
                case 0x41 when Busy:
                    return WithCrc(0x18);
                case 0x41:
                    Array.Copy(request, 3, Memory, request[1], request[2]);
                    return WithCrc(0x06);
                case 0x4D:
                    var paths = request[1] == 0 ? 10 : 1;
                    return WithCrc(Enumerable.Repeat(PathResistance, 3 * paths).SelectMany(BitConverter.GetBytes).ToArray());
                case 0x43:
                    var frequency = BitConverter.ToUInt16(request, 1) / 10f;
                    var duty = BitConverter.ToUInt16(request, 3) / 10f;
                    return WithCrc(new[] { frequency, duty, 12f, -12f, 11.9f, -11.9f }.SelectMany(BitConverter.GetBytes).ToArray());
                case 0x50:
                    return WithCrc(BitConverter.GetBytes(PpResistance).Concat(new[] { PpPosition }).ToArray());
                case 0x52:
                    return WithCrc(BitConverter.GetBytes(CodingResistance));
                default:
                    return WithCrc(0x06);
            }
        }
    }
}
