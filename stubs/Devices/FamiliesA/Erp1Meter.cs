// Stand-in for the ERP-1 on its serial line (2400 8E1): identification, memory read ('O', four
// bytes from the address) and the choice of the clamps input channel (0x46: clamps type,
// multiplicity and two multipliers), confirmed by ACK and CRC.
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class Erp1Meter : CommandMeter
    {
        public Erp1Meter()
            : base(0xFF03)
        {
        }

        /// <summary>
        /// Clamps type, multiplicity and the two multipliers last chosen.
        /// </summary>
        public byte[] ClampsChannel { get; private set; }

        protected override int RequestLength(byte[] received)
        {
            switch (received[0])
            {
                case 0x56: return 3;
                case 0x4F: return 5;
                case 0x46: return 7;
                default: return -1;
            }
        }

        protected override byte[] Answer(byte[] request)
        {
            switch (request[0])
            {
                case 0x56:
                    return WithCrc(Encoding.ASCII.GetBytes("ERP-1 1.00 01"));
                case 0x4F:
                    return WithCrc(Memory.Skip(BitConverter.ToUInt16(request, 1)).Take(4).ToArray());
                default:
                    ClampsChannel = request.Skip(1).Take(4).ToArray();
                    return WithCrc(0x06);
            }
        }
    }
}
