using Stubs.Devices;
using Telbetor.Devices;
using Xunit;

namespace Telbetor.Tests
{
    /// <summary>
    /// A meter stand-in on its own socat line and the product on the other end, joined to its
    /// controller as the program does (controller set on the product, port named in the controller
    /// settings, access opened).
    /// </summary>
    internal sealed class Bench<TMeter> : IDisposable where TMeter : SerialDevice
    {
        private readonly PtyPair m_Pair = new PtyPair();
        private DeviceController m_Controller;

        public Bench(TMeter meter)
        {
            Meter = meter;
            meter.Start(m_Pair.PortB);
        }

        public TMeter Meter { get; }

        public TProduct Join<TProduct>(TProduct product, DeviceController controller, IDeviceControllerUserInterface person = null) where TProduct : ControlledDevice
        {
            m_Controller = controller;
            product.Controller = controller;
            ((SerialPortDeviceControllerSettings)controller.ControllerSettings).PortName = m_Pair.PortA;
            Assert.True(controller.OpenAccess(person));
            return product;
        }

        public void Dispose()
        {
            m_Controller?.CloseAccess(null);
            Meter.Dispose();
            m_Pair.Dispose();
        }
    }
}
