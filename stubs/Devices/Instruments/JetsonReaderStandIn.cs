// Stand-in for the Jetson computer-vision reader: a camera over a meter's display that sends, on
// its own and again and again, one XML annotation per picture: <a><f>yyyyMMddHHmmss.jpg</f> and an
// <o><n>label</n><b><x/><y/></b></o> per thing seen, left to right. Digits are d0..d9, "dot",
// "minus"; letters their own names; display symbols their names (k, volt, hold, ...).
using System.Text;

namespace Stubs.Devices.Instruments
{
    public class JetsonReaderStandIn : SerialDevice
    {
        private readonly Timer m_Camera;

        public JetsonReaderStandIn() => m_Camera = new Timer(_ => Picture(), null, 50, 50);

        /// <summary> What the display shows, e.g. "1.25" or "err". </summary>
        public string Display { get; set; } = string.Empty;

        /// <summary> Symbols lit on the display. </summary>
        public string[] Symbols { get; set; } = new string[0];

        protected override int Handle(byte[] received) => received.Length;

        private void Picture()
        {
            var labels = Display.Select(c => char.IsDigit(c) ? "d" + c : c == '.' ? "dot" : c == '-' ? "minus" : c.ToString()).Concat(Symbols).ToList();
            var xml = new StringBuilder("<?xml version=\"1.0\"?><a><f>" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg</f>");
            for (var i = 0; i < labels.Count; i++)
            {
                xml.Append("<o><n>" + labels[i] + "</n><b><x>" + (10 + 20 * i) + "</x><y>5</y></b></o>");
            }
            try
            {
                Send(Encoding.UTF8.GetBytes(xml.Append("</a>\n").ToString()));
            }
            catch (Exception)
            {
                // Not started yet, or the line is closed.
            }
        }

        public override void Dispose()
        {
            m_Camera.Dispose();
            base.Dispose();
        }
    }
}
