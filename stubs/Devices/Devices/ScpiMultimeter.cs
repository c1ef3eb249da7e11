// Stand-in for a bench multimeter on the VISA bus speaking SCPI (the meters the Keysight 3458 /
// Rigol DM3000 controller drives): plug its Answer into NationalInstruments.VisaNS.VisaBus.Connect.
// "*IDN?" gives its identity, ":FUNC?" the active function (DCV, ACV, DCI, ACI, 2WR, FREQ), the
// ":FUNC:..." commands switch it, and ":MEAS:...?" answers the reading of the active function.
using System.Globalization;

namespace Stubs.Devices.Devices
{
    public sealed class ScpiMultimeter
    {
        private static readonly Dictionary<string, string> s_Functions = new Dictionary<string, string>
        {
            [":FUNC:VOLT:DC"] = "DCV", [":FUNC:VOLT:AC"] = "ACV", [":FUNC:CURR:DC"] = "DCI",
            [":FUNC:CURR:AC"] = "ACI", [":FUNC:RES"] = "2WR", [":FUNC:FREQ"] = "FREQ"
        };

        public ScpiMultimeter(string identity)
        {
            Identity = identity;
        }

        public string Identity { get; }

        public string Function { get; private set; } = "ACV";

        /// <summary>
        /// What the meter reads in each function.
        /// </summary>
        public Dictionary<string, double> Readings { get; } = new Dictionary<string, double>();

        /// <summary>
        /// Commands received, in order.
        /// </summary>
        public List<string> Commands { get; } = new List<string>();

        public string Answer(string command)
        {
            Commands.Add(command);
            if (s_Functions.TryGetValue(command, out var function))
            {
                Function = function;
                return null;
            }
            if (command == "*IDN?")
            {
                return Identity + "\n";
            }
            if (command == ":FUNC?")
            {
                return "\"" + Function + "\"\n";
            }
            if (command.StartsWith(":MEAS:") && command.EndsWith("?"))
            {
                return Readings[Function].ToString("E6", CultureInfo.InvariantCulture) + "\n";
            }
            return null;
        }
    }
}
