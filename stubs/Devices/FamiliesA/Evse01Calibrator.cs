// Stand-in for the EVSE-01 UK calibrator on its serial line (19200 8E1): identification text
// (name, serial, software, PCB, calibration date), saving a block of its 64-byte memory
// ([0x61, block, 0, length, data], answered by ACK alone) and measuring its reference resistor.
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class Evse01Calibrator : CommandMeter
    {
        public Evse01Calibrator()
            : base(64)
        {
        }

        public float ReferenceResistance { get; set; } = 1000.2f;

        protected override int RequestLength(byte[] received)
        {
            switch (received[0])
            {
                case 0x76: case 0x6D: return 3;
                case 0x61: return received.Length < 4 ? int.MaxValue : 6 + received[3];
                default: return -1;
            }
        }

        protected override byte[] Answer(byte[] request)
        {
            switch (request[0])
            {
                case 0x76:
                    return WithCrc(Encoding.ASCII.GetBytes("EVSE-01 UKAB1234072319" + "25122023"));
                case 0x61:
                    Array.Copy(request, 4, Memory, request[1], request[3]);
                    return new byte[] { 0x06 };
                default:
                    return WithCrc(BitConverter.GetBytes(ReferenceResistance));
            }
        }
    }
}
