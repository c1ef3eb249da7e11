// Stand-in for the MMR-6x0 micro-ohmmeters on their serial line (19200 8E1): identification
// (controller name, serial number from memory 0..5, version), EEPROM word read ('o') and write
// ('z'), meter mode, gains, ranges, generator, short and full status, and the resistance,
// voltage/current and connector temperature measurements of the object it simulates.
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class MmrMeter : CommandMeter
    {
        private readonly string m_ControllerName;

        /// <param name="controllerName">Name of the measuring controller, e.g. AFE100 in an MMR-6500.</param>
        public MmrMeter(string controllerName)
            : base(0x600)
        {
            m_ControllerName = controllerName;
            Encoding.ASCII.GetBytes("MR0001").CopyTo(Memory, 0);
        }

        /// <summary>
        /// 0 user, 1 calibration, 2 measuring, 3 update.
        /// </summary>
        public byte Mode { get; private set; } = 2;

        public byte CurrentRange { get; private set; }

        public ushort Pwm { get; private set; }

        public float Resistance { get; set; } = 0.0433f;

        public float Voltage { get; set; } = 1.25f;

        public float Current { get; set; } = 10f;

        public bool GeneratorOverheated { get; set; }

        public bool ConnectorDetected { get; set; } = true;

        public int CurrentSourceErrorsCleared { get; private set; }

        public string Identification => m_ControllerName + Encoding.ASCII.GetString(Memory, 0, 6) + "10203" + "      ";

        protected override int RequestLength(byte[] received)
        {
            switch (received[0])
            {
                case 0x57: case 0x73: case 0x69: case 0x66: case 0x4F: case 0x48: case 0x68: case 0x04: return 3;
                case 0x78: case 0x63: case 0x75: case 0x55: case 0x42: case 0x54: return 4;
                case 0x4D:
                    return received.Length < 4 ? int.MaxValue : IsCrcAt(received, 2) ? 4 : 5;
                case 0x44: case 0x4E: case 0x50: case 0x6F: return 5;
                case 0x40: return received.Length < 2 ? int.MaxValue : received[1] == 0x04 ? 5 : 10;
                case 0x70: return 6;
                case 0x7A: return 7;
                case 0x41: return 9;
                case 0x53: return 10;
                case 0x4A: return 11;
                default: return -1;
            }
        }

        protected override byte[] Answer(byte[] request)
        {
            switch (request[0])
            {
                case 0x57:
                    return WithCrc(Encoding.ASCII.GetBytes(Identification));
                case 0x6F:
                    return WithCrc(Memory[BitConverter.ToUInt16(request, 1)], Memory[BitConverter.ToUInt16(request, 1) + 1]);
                case 0x7A:
                    Array.Copy(request, 3, Memory, BitConverter.ToUInt16(request, 1), 2);
                    return WithCrc(0x06);
                case 0x73:
                    return WithCrc(Status, 0, (byte)(ConnectorDetected ? 1 : 0), 0);
                case 0x69:
                    return WithCrc(Status, (byte)(GeneratorOverheated ? 0x04 : 0), 0, 0, 0, 0x02, 0, 0, 0);
                case 0x66:
                    CurrentSourceErrorsCleared++;
                    return WithCrc(0x02);
                case 0x4D when request.Length == 5:
                    return WithCrc(Floats(Resistance, Resistance));
                case 0x44: case 0x4E:
                    return WithCrc(Floats(Voltage, Current));
                case 0x55 when request[1] == 0x04:
                    return WithCrc(new byte[] { 0, 0, 0, 0 }.Concat(Floats(24.5f, 25.5f)).Concat(new byte[2]).ToArray());
                case 0x55:
                    return WithCrc(Floats(Voltage, Current));
                case 0x42:
                    return WithCrc(Floats(Voltage));
                case 0x78: Mode = request[1]; break;
                case 0x63: CurrentRange = request[1]; break;
                case 0x50: Pwm = BitConverter.ToUInt16(request, 1); break;
            }
            return WithCrc(0x06);
        }

        /// <summary>
        /// State in bits 0-3 (4 calibration, 0 otherwise), range mode in bits 5-6 (3 calibration,
        /// 1 automatic).
        /// </summary>
        private byte Status => (byte)(Mode == 1 ? 0x04 | 3 << 5 : 1 << 5);

        private static byte[] Floats(params float[] values) => values.SelectMany(BitConverter.GetBytes).ToArray();

        private static bool IsCrcAt(byte[] data, int length)
        {
            var crc = Crc(data, 0, length);
            return data[length] == (byte)crc && data[length + 1] == (byte)(crc >> 8);
        }
    }
}
