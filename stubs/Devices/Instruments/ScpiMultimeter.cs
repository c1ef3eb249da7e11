// Stand-in for the SCPI bench multimeters (Rigol DM3, Siglent SDM3065X, Keysight 3458A, Keithley
// 2000, Agilent 344xx, Fluke 8845A, GW Instek GDM-9061): one measuring function at a time, chosen
// by CONF/FUNC/MEAS, reading the value the test put on its input for that function. Each model's
// names for its functions (what FUNC? answers) are its table.
using System.Globalization;

namespace Stubs.Devices.Instruments
{
    public class ScpiMultimeter : ScpiInstrument
    {
        /// <summary> Canonical functions: VOLT:DC, VOLT:AC, CURR:DC, CURR:AC, RES, FREQ. </summary>
        public static readonly string[] Functions = { "VOLT:DC", "VOLT:AC", "CURR:DC", "CURR:AC", "FRES", "RES", "FREQ" };

        private const string Names = @"(VOLT(AGE)?|CURR(ENT)?)(:(AC|DC))?|F?RES(ISTANCE)?|FREQ(UENCY)?";

        public ScpiMultimeter(string identity, Func<string, string> functionName) : base(identity)
        {
            Function = "VOLT:DC";
            // Selecting a function: CONF:VOLT:DC, FUNC:VOLT:DC, FUNC "VOLT:DC", FUNC VOLT, ...
            On(@"^(CONF(IGURE)?|(SENS(E)?:)?FUNC(TION)?)[: ]""?(?<f>" + Names + @")""?(\s.*)?$", m => { Function = Canonical(m.Groups["f"].Value); return null; });
            On(@"^(SENS(E)?:)?FUNC(TION)?\?$", m => functionName(Function));
            On(@"^MEAS(URE)?:(?<f>" + Names + @")\?(\s.*)?$", m => { Function = Canonical(m.Groups["f"].Value); return Reading(); });
            On(@"^(READ|FETC(H)?|DATA)\?$", m => Reading());
            On(@"^(INIT(IATE)?|ABOR(T)?|TRIG.*|SYST(EM)?:(REM|LOC).*)$", m => null);
        }

        public string Function { get; set; }

        /// <summary> What the meter measures on each function (9.9E37 is the SCPI overload reading). </summary>
        public Dictionary<string, double> Inputs { get; } = new Dictionary<string, double>();

        public string Reading() => Format(Inputs.TryGetValue(Function, out var value) ? value : 0);

        /// <summary> VOLT, VOLTage:DC, VOLT:DC -> VOLT:DC; CURR:AC; RES; FREQ ... </summary>
        public static string Canonical(string function)
        {
            var f = function.ToUpperInvariant().Replace("VOLTAGE", "VOLT").Replace("CURRENT", "CURR").Replace("RESISTANCE", "RES")
                .Replace("FREQUENCY", "FREQ");
            return f == "VOLT" || f == "CURR" ? f + ":DC" : f;
        }
    }
}
