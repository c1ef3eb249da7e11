// Stand-in for a Manson HCS power supply on its serial line, feeding a resistive load. Commands:
// four letters, the two-digit address "00", ASCII digits, CR. VOLT ttu.t (0.1 V), CURR u.th
// (0.01 A), SOUT 0 on / 1 off, GETD -> "VVVVCCCCM" (0.01 V, 0.001 A, mode 0 CV / 1 CC), GCOM ->
// the address. Every answer ends with "OK" CR.
using System.Text;

namespace Stubs.Devices.Instruments
{
    public class MansonSupply : SerialDevice
    {
        private readonly double m_LoadOhms;

        public MansonSupply(double loadOhms) => m_LoadOhms = loadOhms;

        public double Voltage { get; private set; }

        public double CurrentLimit { get; private set; }

        public bool Output { get; private set; }

        protected override int Handle(byte[] received)
        {
            var end = Array.IndexOf(received, (byte)'\r');
            if (end < 0)
            {
                return 0;
            }
            var command = Encoding.ASCII.GetString(received, 0, end);
            var digits = command.Length > 6 ? command.Substring(6) : string.Empty;
            var answer = string.Empty;
            switch (command.Substring(0, Math.Min(4, command.Length)))
            {
                case "VOLT":
                    Voltage = int.Parse(digits) / 10.0;
                    break;
                case "CURR":
                    CurrentLimit = int.Parse(digits) / 100.0;
                    break;
                case "SOUT":
                    Output = digits == "0";
                    break;
                case "GETD":
                    var volts = Output ? Math.Min(Voltage, CurrentLimit * m_LoadOhms) : 0;
                    answer = $"{Math.Round(volts * 100):0000}{Math.Round(volts / m_LoadOhms * 1000):0000}{(volts < Voltage ? 1 : 0)}\r";
                    break;
                case "GCOM":
                    answer = "000\r";
                    break;
                default:
                    return end + 1;
            }
            Send(Encoding.ASCII.GetBytes(answer + "OK\r"));
            return end + 1;
        }
    }
}
