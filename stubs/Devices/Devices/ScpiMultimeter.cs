// Stand-in for a bench multimeter on the VISA bus speaking SCPI (the meters the Keysight 3458 /
// Rigol DM3000 controller drives): plug its Answer into NationalInstruments.VisaNS.VisaBus.Connect.
// It is the Rigol DM3 of ScpiModels, starting on ACV, its FUNC? answer quoted and its readings in
// six digits.
using System.Globalization;

namespace Stubs.Devices.Devices
{
    public sealed class ScpiMultimeter
    {
        private readonly Instruments.ScpiMultimeter m_Meter;

        public ScpiMultimeter(string identity)
        {
            m_Meter = Instruments.ScpiModels.RigolDm3(identity);
            m_Meter.Function = "VOLT:AC";
            m_Meter.Format = v => v.ToString("E6", CultureInfo.InvariantCulture);
            m_Meter.On(@"^FUNC\?$", m => "\"" + Function + "\"");
        }

        /// <summary>
        /// The active function: DCV, ACV, DCI, ACI, 2WR or FREQ.
        /// </summary>
        public string Function => Instruments.ScpiModels.RigolNames[m_Meter.Function];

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
            foreach (var name in Instruments.ScpiModels.RigolNames.Where(x => Readings.ContainsKey(x.Value)))
            {
                m_Meter.Inputs[name.Key] = Readings[name.Value];
            }
            return m_Meter.Respond(command);
        }
    }
}
