// Stand-ins for the two instruments a calibration session drives, the models of ScpiModels: a Fluke
// 5502A calibrator on a serial line (replies ended by LF) and a Rigol DM3068 multimeter on the VISA
// bus. The meter's terminals are wired to the calibrator's output: it reads what the calibrator puts
// out while operating, on the matching function, and 0 otherwise.
using System.Globalization;
using Stubs.Devices.Instruments;

namespace Stubs.Devices.Sessions
{
    public sealed class Fluke5502A : ScpiSerialDevice
    {
        public const string Identity = "FLUKE,5502A,9876543,2.14";

        public Fluke5502A() : base(ScpiModels.Fluke5502A(Identity))
        {
            Instrument.ReplyEnd = "\n";
        }

        /// <summary> The output OUT set: value, unit and frequency ("0.5 A, 0 HZ"). </summary>
        private string[] Output => (Instrument.Setting("OUT") ?? "0 V, 0 HZ").Split(' ', ',');

        public double Value => double.Parse(Output[0], CultureInfo.InvariantCulture);

        /// <summary> "V" or "A": what the output gives. </summary>
        public string Unit => Output[1].ToUpperInvariant();

        public double Frequency => double.Parse(Output[3], CultureInfo.InvariantCulture);

        public bool Operating => Instrument.Setting("OPER") == "1";

        /// <summary> Every command received, in order. </summary>
        public List<string> Lines => Instrument.Commands;
    }

    public sealed class RigolDm3068
    {
        public const string Identity = "RIGOL TECHNOLOGIES,DM3068,DM3R123456789,01.01.00.01.08.00";

        private readonly ScpiMultimeter m_Meter = ScpiModels.RigolDm3(Identity);
        private readonly Fluke5502A m_Source;

        public RigolDm3068(Fluke5502A source)
        {
            m_Source = source;
        }

        /// <summary> DCV, ACV, DCI, ACI, 2WR or FREQ, as FUNC? answers. </summary>
        public string Function => ScpiModels.RigolNames[m_Meter.Function];

        /// <summary> The instrument on the bus: gets each command, returns its reply or null. </summary>
        public string Respond(string command)
        {
            m_Meter.Inputs.Clear();
            if (m_Source.Operating)
            {
                m_Meter.Inputs[(m_Source.Unit == "V" ? "VOLT:" : "CURR:") + (m_Source.Frequency > 0 ? "AC" : "DC")] = m_Source.Value;
            }
            return m_Meter.Respond(command);
        }
    }
}
