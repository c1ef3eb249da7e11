using Stubs.Devices;
using Telbetor.Devices;

namespace Telbetor.Tests.PQM
{
    /// <summary>
    /// A PQM product joined to its chosen serial controller, on a socat line to an analyser stand-in.
    /// </summary>
    internal sealed class PqmLine<TProduct, TAnalyser> : IDisposable
        where TProduct : ControlledDevice, new()
        where TAnalyser : SerialDevice
    {
        private readonly PtyPair m_Pair = new PtyPair();

        public PqmLine(TAnalyser analyser, bool open = true)
        {
            Analyser = analyser;
            analyser.Start(m_Pair.PortB);
            Product.Controller = Product.CreateChosenController();
            ((SerialPortDeviceControllerSettings)Product.Controller.ControllerSettings).PortName = m_Pair.PortA;
            if (open && !Product.Controller.OpenAccess(null))
            {
                throw new InvalidOperationException("cannot open " + m_Pair.PortA);
            }
        }

        public TAnalyser Analyser { get; }

        public TProduct Product { get; } = new TProduct();

        public void Dispose()
        {
            Product.Controller.CloseAccess(null);
            Analyser.Dispose();
            m_Pair.Dispose();
        }
    }
}
