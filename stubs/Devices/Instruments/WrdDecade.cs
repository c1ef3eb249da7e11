// Stand-in for the WRD high-voltage resistance decade on its serial line. Requests: command byte,
// its data, CRC-16/XMODEM low/high ('?' identity, 'w' read resistance, 'r' + float set
// resistance). Answers with CRC: identity = version digit (binary) + ".n,serial"; 'r' -> ACK;
// 'w' -> the float resistance it set, which keeps 4 significant digits of the one asked.
namespace Stubs.Devices.Instruments
{
    public class WrdDecade : SerialDevice
    {
        public double Resistance { get; private set; } = double.NaN;

        protected override int Handle(byte[] received)
        {
            var length = received[0] == 'r' ? 7 : received[0] == '?' || received[0] == 'w' ? 3 : 1;
            if (received.Length < length)
            {
                return 0;
            }
            if (length == 1 || CrcFramedDevice.Crc(received, length - 2) != BitConverter.ToUInt16(received, length - 2))
            {
                return length;
            }
            byte[] answer;
            switch ((char)received[0])
            {
                case '?':
                    answer = new byte[] { 2 }.Concat(System.Text.Encoding.ASCII.GetBytes(".1,W00123")).ToArray();
                    break;
                case 'r':
                    var asked = (double)BitConverter.ToSingle(received, 1);
                    var scale = Math.Pow(10, Math.Floor(Math.Log10(asked)) - 3);
                    Resistance = Math.Round(asked / scale) * scale;
                    answer = new[] { CrcFramedDevice.Ack };
                    break;
                default:
                    answer = BitConverter.GetBytes((float)Resistance);
                    break;
            }
            var crc = CrcFramedDevice.Crc(answer, answer.Length);
            Send(answer.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray());
            return length;
        }
    }
}
