// Stand-in for an IRM-1 irradiance meter reached over LoRa. A radio frame is its length, 0 for a
// request or 1 for an answer, the frame type, the payload and the CRC-16 of the rest (low byte
// first). A device is named by two letters and a number ("L20071"), sent as the letters and the
// number as 16 bits. It answers identification (0x56) and the scan for devices (0x48) always, and
// the current measurement (0x43), mode (0x4D) and date (0x4E) when the request names it.
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class Irm1Radio : IRadioDevice
    {
        public Irm1Radio(string serialNumber, int rssi, int snr)
        {
            SerialNumber = serialNumber;
            Rssi = rssi;
            Snr = snr;
        }

        public string SerialNumber { get; }

        public int Rssi { get; }

        public int Snr { get; }

        public byte Mode { get; private set; } = 1;

        public DateTime Clock { get; private set; } = new DateTime(2024, 3, 7, 12, 0, 0, DateTimeKind.Utc);

        public ushort Irradiance { get; set; } = 812;

        /// <summary>
        /// Air and panel temperature in hundredths of a degree.
        /// </summary>
        public short TemperatureA { get; set; } = 2150;

        public short TemperaturePv { get; set; } = 3575;

        public IEnumerable<byte[]> Hear(byte[] packet)
        {
            var crc = CommandMeter.Crc(packet, 0, packet.Length - 2);
            if (packet.Length < 5 || packet[0] != packet.Length || packet[1] != 0 || BitConverter.ToUInt16(packet, packet.Length - 2) != crc)
            {
                yield break;
            }
            var me = Encoding.ASCII.GetBytes(SerialNumber.Substring(0, 2)).Concat(BitConverter.GetBytes(ushort.Parse(SerialNumber.Substring(2)))).ToArray();
            var addressed = packet.Length >= 9 && packet.Skip(3).Take(4).SequenceEqual(me);
            switch (packet[2])
            {
                case 0x56:
                    yield return Frame(0x56, Encoding.ASCII.GetBytes(SerialNumber + "1160IRM-1\0\0\0\0\0" + "2116"));
                    break;
                case 0x48:
                    yield return Frame(0x48, me);
                    break;
                case 0x43 when addressed:
                    var date = new DateTimeOffset(Clock).ToUnixTimeMilliseconds();
                    yield return Frame(0x43, me.Concat(BitConverter.GetBytes(date)).Concat(BitConverter.GetBytes(Irradiance))
                        .Concat(BitConverter.GetBytes(TemperatureA)).Concat(BitConverter.GetBytes(TemperaturePv))
                        .Concat(BitConverter.GetBytes((ushort)180)).Concat(BitConverter.GetBytes((short)30)).ToArray());
                    break;
                case 0x4D when addressed:
                    Mode = packet[7];
                    yield return Frame(0x4D, me.Concat(new[] { Mode }).ToArray());
                    break;
                case 0x4E when addressed:
                    Clock = DateTimeOffset.FromUnixTimeMilliseconds(BitConverter.ToInt64(packet, 7)).UtcDateTime;
                    yield return Frame(0x4E, me.Concat(new byte[] { 0x06 }).ToArray());
                    break;
            }
        }

        private static byte[] Frame(byte type, byte[] payload)
        {
            var frame = new[] { (byte)(payload.Length + 5), (byte)1, type }.Concat(payload).ToArray();
            return CommandMeter.WithCrc(frame);
        }
    }
}
