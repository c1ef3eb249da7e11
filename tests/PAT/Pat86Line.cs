using Stubs.Devices;
using Stubs.Devices.PAT;
using Pat86 = Telbetor.Devices.Products.Major.PAT.PAT86.PAT86.PAT86;

namespace Telbetor.Tests.PAT
{
    /// <summary>
    /// A PAT-86 product joined to its chosen serial controller, on a socat line to a meter stand-in.
    /// </summary>
    internal sealed class Pat86Line : IDisposable
    {
        private readonly PtyPair m_Pair = new PtyPair();

        public Pat86Line(Pat86Meter meter = null, bool open = true, bool answering = true)
        {
            Meter = meter ?? new Pat86Meter();
            if (answering)
            {
                Meter.Start(m_Pair.PortB);
            }
            Product.Controller = Product.CreateChosenController();
            Product.Realizer.ControllerSettings.PortName = m_Pair.PortA;
            if (open && !Product.Realizer.OpenAccess(null))
            {
                throw new InvalidOperationException("cannot open " + m_Pair.PortA);
            }
        }

        public Pat86Meter Meter { get; }

        public Pat86 Product { get; } = new Pat86();

        public void Dispose()
        {
            Product.Realizer.CloseAccess(null);
            Meter.Dispose();
            m_Pair.Dispose();
        }
    }
}
