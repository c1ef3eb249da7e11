// Stand-in for the LoRa radio module (RAK3172 type, 115200 8N1) driven by AT commands: each
// command line ends in CR LF; a query "AT+X=?" is answered "\r\nAT+X=value\r\nOK\r\n" (or
// "\r\nAT_PARAM_ERROR\r\n" for a value it does not have), a setting "AT+X=value" is stored and
// answered "\r\nOK\r\n". "AT+PSEND=hex" sends a packet over the air to the radio devices in
// range; what they answer is received while the receiver is on ("AT+PRECV=n", n > 0), each frame
// as "+EVT:RXP2P, RSSI r, SNR s" and "+EVT:<hex>" lines.
using System.Globalization;
using System.Text;

namespace Stubs.Devices.FamiliesA
{
    public sealed class LoRaModule : SerialDevice
    {
        private readonly List<(byte[] Frame, int Rssi, int Snr)> m_Heard = new List<(byte[], int, int)>();

        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>
        {
            ["VER"] = "RUI_4.0.5_RAK3172-E",
            ["SN"] = "6310C01L5020301AC4",
            ["NWM"] = "0",
            ["PFREQ"] = "869525000",
            ["PSF"] = "7",
            ["PBW"] = "250",
            ["PRECV"] = "0"
        };

        /// <summary>
        /// Radio devices in range: each hears a sent packet and gives its answers.
        /// </summary>
        public List<IRadioDevice> InRange { get; } = new List<IRadioDevice>();

        public List<byte[]> Sent { get; } = new List<byte[]>();

        protected override int Handle(byte[] received)
        {
            var end = Encoding.ASCII.GetString(received).IndexOf("\r\n", StringComparison.Ordinal);
            if (end < 0)
            {
                return 0;
            }
            var line = Encoding.ASCII.GetString(received, 0, end);
            var answer = new StringBuilder("\r\n");
            var separator = line.IndexOf('=');
            if (separator > 3 && line.StartsWith("AT+", StringComparison.Ordinal))
            {
                var name = line.Substring(3, separator - 3);
                var value = line.Substring(separator + 1);
                if (value == "?" && !Settings.ContainsKey(name))
                {
                    Send(Encoding.ASCII.GetBytes("\r\nAT_PARAM_ERROR\r\n"));
                    return end + 2;
                }
                if (value == "?")
                {
                    answer.Append("AT+" + name + "=" + Settings[name] + "\r\n");
                }
                else if (name == "PSEND")
                {
                    Send(Encoding.ASCII.GetBytes("\r\nOK\r\n"));
                    var packet = Enumerable.Range(0, value.Length / 2).Select(i => byte.Parse(value.Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
                    Sent.Add(packet);
                    m_Heard.AddRange(InRange.SelectMany(device => device.Hear(packet).Select(frame => (frame, device.Rssi, device.Snr))));
                    return end + 2;
                }
                else
                {
                    Settings[name] = value;
                }
            }
            answer.Append("OK\r\n");
            if (line.StartsWith("AT+PRECV=", StringComparison.Ordinal) && line != "AT+PRECV=0")
            {
                foreach (var (frame, rssi, snr) in m_Heard)
                {
                    answer.Append($"+EVT:RXP2P, RSSI {rssi}, SNR {snr}\r\n+EVT:{BitConverter.ToString(frame).Replace("-", "")}\r\n");
                }
                m_Heard.Clear();
            }
            Send(Encoding.ASCII.GetBytes(answer.ToString()));
            return end + 2;
        }
    }

    /// <summary>
    /// A device reached over the air by the LoRa module.
    /// </summary>
    public interface IRadioDevice
    {
        int Rssi { get; }

        int Snr { get; }

        IEnumerable<byte[]> Hear(byte[] packet);
    }
}
