// Stand-in for a serial cable: two linked pseudo-terminals made by socat. The program's port opens
// one end (PortA), a device stand-in the other (PortB).
using System.Diagnostics;

namespace Stubs.Devices
{
    public sealed class PtyPair : IDisposable
    {
        private readonly Process m_Socat;

        public PtyPair(string portA = null, string portB = null)
        {
            var id = Guid.NewGuid().ToString("N").Substring(0, 8);
            PortA = portA ?? "/tmp/tty" + id + "A";
            PortB = portB ?? "/tmp/tty" + id + "B";
            // A pty pair passes bytes at once whatever baud rate, parity or stop bits either end
            // sets, unlike a real serial line.
            m_Socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={PortA} pty,raw,echo=0,link={PortB}")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            for (var i = 0; i < 100 && !(File.Exists(PortA) && File.Exists(PortB)); i++)
            {
                Thread.Sleep(50);
            }
            if (!File.Exists(PortA) || !File.Exists(PortB))
            {
                Dispose();
                throw new IOException("socat did not create " + PortA + " and " + PortB);
            }
        }

        public string PortA { get; }

        public string PortB { get; }

        public void Dispose()
        {
            if (!m_Socat.HasExited)
            {
                m_Socat.Kill();
                m_Socat.WaitForExit();
            }
        }
    }
}
