// Stand-in for the STM Helmholtz coil driver (relay board) on its serial line. Requests have a
// fixed size: 'V' + CRC (identity), 'P' relay-digit state-digit + CRC (set a relay); the
// CRC is CRC-16/XMODEM, low byte first. Answers: the 19-character identity + CRC; for a relay
// "RELAY nn s" (10 characters, the relay and its new state) + CRC. Relay 0 means all relays.
using System.Text;

namespace Stubs.Devices.Instruments
{
    public class StmHelmholtzDriver : SerialDevice
    {
        public bool[] Relays { get; } = new bool[10];

        protected override int Handle(byte[] received)
        {
            var length = received[0] == 'V' ? 3 : received[0] == 'P' ? 5 : 1;
            if (received.Length < length)
            {
                return 0;
            }
            if (length > 1 && CrcFramedDevice.Crc(received, length - 2) == BitConverter.ToUInt16(received, length - 2))
            {
                string text;
                if (received[0] == 'V')
                {
                    text = "STM-HELMHOLTZ v1.02";
                }
                else
                {
                    var relay = received[1] - '0';
                    for (var r = 0; r < Relays.Length; r++)
                    {
                        Relays[r] = r == relay || relay == 0 ? received[2] == '1' : Relays[r];
                    }
                    text = "RELAY " + relay.ToString("D2") + " " + (Relays[relay] ? 1 : 0);
                }
                var answer = Encoding.ASCII.GetBytes(text);
                var crc = CrcFramedDevice.Crc(answer, answer.Length);
                Send(answer.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray());
            }
            return length;
        }
    }
}
