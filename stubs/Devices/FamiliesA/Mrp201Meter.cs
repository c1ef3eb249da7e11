// Stand-in for the MRP-201 RCD tester on its serial line: identification, memory words ('o'),
// the pre-voltage of a channel ('A': RMS and average as floats) and its service counters ('F':
// power-ups, RCD tests, maximum stack and current source errors as 16-bit values; mode byte 0
// clears them after the answer). Values travel most significant byte first.
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class Mrp201Meter : CommandMeter
    {
        public Mrp201Meter()
            : base(0x8000)
        {
        }

        public ushort[] Counters { get; } = { 312, 5, 0x1C0, 2 };

        /// <summary>
        /// RMS voltage on each pre-voltage channel; the average is a tenth of it.
        /// </summary>
        public Dictionary<byte, float> Voltage { get; } = new Dictionary<byte, float> { [0] = 230.1f, [1] = 229.5f, [2] = 0.7f };

        protected override int RequestLength(byte[] received)
        {
            switch (received[0])
            {
                case 0x56: return 3;
                case (byte)'A': case (byte)'F': return 4;
                case 0x6F: return 5;
                default: return -1;
            }
        }

        protected override byte[] Answer(byte[] request)
        {
            switch (request[0])
            {
                case 0x56:
                    return WithCrc(Encoding.ASCII.GetBytes("MRP-201 v1.05 42"));
                case 0x6F:
                    return WithCrc(Memory.Skip(BitConverter.ToUInt16(request, 1)).Take(2).ToArray());
                case (byte)'A':
                    var rms = Voltage[request[1]];
                    return WithCrc(BitConverter.GetBytes(rms).Reverse().Concat(BitConverter.GetBytes(rms / 10).Reverse()).ToArray());
                default:
                    var answer = WithCrc(Counters.SelectMany(x => BitConverter.GetBytes(x).Reverse()).ToArray());
                    if (request[1] == 0)
                    {
                        Array.Clear(Counters, 0, Counters.Length);
                    }
                    return answer;
            }
        }
    }
}
