// Stand-ins for the two instruments a calibration session drives: a Fluke 5502A calibrator on a
// serial line (ASCII commands ended by LF: "Out <value> V|A, <freq> Hz", OPER, STBY, OPER?, *IDN?)
// and a Rigol DM3068 multimeter on the VISA bus (SCPI: :FUNC?, :FUNC:..., :MEAS:...?). The meter's
// terminals are wired to the calibrator's output: it reads what the calibrator puts out while
// operating, on the matching function, and 0 otherwise.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.Devices.Sessions
{
    public sealed class Fluke5502A : SerialDevice
    {
        public const string Identity = "FLUKE,5502A,9876543,2.14";

        private static readonly Regex s_Out = new Regex(@"^OUT\s+(?<value>[-+0-9.E]+)\s*(?<unit>V|A),\s*(?<freq>[-+0-9.E]+)\s*HZ$", RegexOptions.IgnoreCase);

        public double Value { get; private set; }

        /// <summary> "V" or "A": what the output gives. </summary>
        public string Unit { get; private set; } = "V";

        public double Frequency { get; private set; }

        public bool Operating { get; private set; }

        /// <summary> Every line received, in order. </summary>
        public List<string> Lines { get; } = new List<string>();

        protected override int Handle(byte[] received)
        {
            var end = Array.IndexOf(received, (byte)'\n');
            if (end < 0)
            {
                return 0;
            }
            var line = Encoding.ASCII.GetString(received, 0, end).Trim();
            lock (Lines)
            {
                Lines.Add(line);
            }
            var output = s_Out.Match(line);
            if (output.Success)
            {
                Value = double.Parse(output.Groups["value"].Value, CultureInfo.InvariantCulture);
                Unit = output.Groups["unit"].Value.ToUpperInvariant();
                Frequency = double.Parse(output.Groups["freq"].Value, CultureInfo.InvariantCulture);
            }
            else if (line.Equals("OPER", StringComparison.OrdinalIgnoreCase)) Operating = true;
            else if (line.Equals("STBY", StringComparison.OrdinalIgnoreCase) || line.Contains("*RST")) Operating = false;
            else if (line.Equals("OPER?", StringComparison.OrdinalIgnoreCase)) Send(Encoding.ASCII.GetBytes((Operating ? "1" : "0") + "\n"));
            else if (line.Equals("*IDN?", StringComparison.OrdinalIgnoreCase)) Send(Encoding.ASCII.GetBytes(Identity + "\n"));
            return end + 1;
        }
    }

    public sealed class RigolDm3068
    {
        public const string Identity = "RIGOL TECHNOLOGIES,DM3068,DM3R123456789,01.01.00.01.08.00";

        private static readonly Dictionary<string, string> s_Functions = new Dictionary<string, string>
        {
            ["VOLT:DC"] = "DCV", ["VOLT:AC"] = "ACV", ["CURR:DC"] = "DCI", ["CURR:AC"] = "ACI", ["RES"] = "2WR", ["FREQ"] = "FREQ"
        };

        private readonly Fluke5502A m_Source;

        public RigolDm3068(Fluke5502A source)
        {
            m_Source = source;
        }

        /// <summary> DCV, ACV, DCI, ACI, 2WR or FREQ, as FUNC? answers. </summary>
        public string Function { get; private set; } = "DCV";

        /// <summary> The instrument on the bus: gets each command, returns its reply or null. </summary>
        public string Respond(string command)
        {
            var text = command.Trim().TrimStart(':').ToUpperInvariant();
            if (text == "*IDN?") return Identity + "\n";
            if (text == "FUNC?") return Function + "\n";
            if (text.StartsWith("FUNC:") && s_Functions.TryGetValue(text.Substring(5), out var function))
            {
                Function = function;
                return null;
            }
            if (text.StartsWith("MEAS:") && text.EndsWith("?") && s_Functions.TryGetValue(text.Substring(5, text.Length - 6), out var measured))
            {
                Function = measured;
                return Reading().ToString("E8", CultureInfo.InvariantCulture) + "\n";
            }
            return null;
        }

        private double Reading()
        {
            var ac = m_Source.Frequency > 0;
            var wired = m_Source.Operating && Function == (m_Source.Unit == "V" ? (ac ? "ACV" : "DCV") : (ac ? "ACI" : "DCI"));
            return wired ? m_Source.Value : 0;
        }
    }
}
