// Stand-in for the SCPI text instruments (multimeters, calibrators, power supplies, generators,
// scopes, picoammeter, ohmmeter): an IEEE 488.2 / SCPI command parser with a settings store.
// A command "HDR args" stores args under HDR; a query "HDR?" answers the stored value. What an
// instrument answers beyond that (readings, identity, its own names) is its table: handlers added
// with On(pattern, answer), tried first. Respond(command) serves the VISA bus stand-in;
// ScpiSerialDevice serves the same instrument on a serial line.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.Devices.Instruments
{
    public class ScpiInstrument
    {
        private readonly List<KeyValuePair<Regex, Func<Match, string>>> m_Table = new List<KeyValuePair<Regex, Func<Match, string>>>();

        public ScpiInstrument(string identity)
        {
            On(@"^\*IDN\?$", m => identity);
            On(@"^\*(CLS|RST|WAI|TRG)$", m => null);
            On(@"^\*OPC\?$", m => "1");
            On(@"^\*(ESR|STB|TST)\?$", m => "0");
            On(@"^SYST(EM)?:ERR(OR)?\?$", m => "0,\"No error\"");
        }

        /// <summary> Settings the program wrote, by header (upper case, no leading colon). </summary>
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();

        /// <summary> Every message unit received, in order. </summary>
        public List<string> Commands { get; } = new List<string>();

        /// <summary> Appended to every reply (the instrument's output terminator). </summary>
        public string ReplyEnd { get; set; } = "\n";

        /// <summary> Number format of the readings the instrument sends. </summary>
        public Func<double, string> Format { get; set; } = v => v.ToString("E8", CultureInfo.InvariantCulture);

        /// <summary>
        /// Adds a table line: a message unit matching pattern (case-insensitive) is answered by
        /// answer (null: no reply). Later lines win over earlier ones.
        /// </summary>
        public ScpiInstrument On(string pattern, Func<Match, string> answer)
        {
            m_Table.Insert(0, new KeyValuePair<Regex, Func<Match, string>>(new Regex(pattern, RegexOptions.IgnoreCase), answer));
            return this;
        }

        public string Setting(string header) => Settings.TryGetValue(header.ToUpperInvariant(), out var value) ? value : null;

        public double Number(string header, double otherwise = 0)
        {
            var text = Setting(header);
            return text != null && double.TryParse(text.Trim('"'), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : otherwise;
        }

        /// <summary> One program message (units split by ';'); returns the reply with ReplyEnd, or null. </summary>
        public string Respond(string message)
        {
            var replies = new List<string>();
            lock (Commands)
            {
                foreach (var part in message.Trim('\r', '\n', ' ').Split(';'))
                {
                    var unit = part.Trim().TrimStart(':');
                    if (unit.Length == 0)
                    {
                        continue;
                    }
                    Commands.Add(unit);
                    var reply = Answer(unit);
                    if (reply != null)
                    {
                        replies.Add(reply);
                    }
                }
            }
            return replies.Count == 0 ? null : string.Join(";", replies) + ReplyEnd;
        }

        private string Answer(string unit)
        {
            foreach (var line in m_Table)
            {
                var match = line.Key.Match(unit);
                if (match.Success)
                {
                    return line.Value(match);
                }
            }
            var space = unit.IndexOf(' ');
            var header = (space < 0 ? unit : unit.Substring(0, space)).ToUpperInvariant();
            if (header.EndsWith("?"))
            {
                return Setting(header.TrimEnd('?')) ?? "0";
            }
            Settings[header] = space < 0 ? string.Empty : unit.Substring(space + 1).Trim();
            return null;
        }
    }

    /// <summary>
    /// A SCPI instrument on a serial line: each line (ended by CR or LF) is one program message;
    /// replies go back with the instrument's ReplyEnd.
    /// </summary>
    public class ScpiSerialDevice : SerialDevice
    {
        public ScpiSerialDevice(ScpiInstrument instrument) => Instrument = instrument;

        public ScpiInstrument Instrument { get; }

        protected override int Handle(byte[] received)
        {
            var end = Array.FindIndex(received, b => b == '\r' || b == '\n');
            if (end < 0)
            {
                return 0;
            }
            var reply = end == 0 ? null : Instrument.Respond(Encoding.ASCII.GetString(received, 0, end));
            if (reply != null)
            {
                Send(Encoding.ASCII.GetBytes(reply));
            }
            return end + 1;
        }
    }
}
