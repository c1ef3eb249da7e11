using Stubs.Devices;
using Telbetor.Devices;
using Xunit;

namespace Telbetor.Tests
{
    /// <summary>
    /// A meter stand-in on its own socat line and the product on the other end, joined to its
    /// controller as the program does (controller set on the product, port named in the controller
    /// settings, access opened). The joined controller, the meter and the line close with the bench.
    /// </summary>
    internal sealed class Bench<TMeter> : IDisposable where TMeter : SerialDevice
    {
        private readonly PtyPair m_Pair = new PtyPair();
        private DeviceController m_Controller;

        /// <param name="answering">false leaves the meter silent: its end of the line stays unopened.</param>
        public Bench(TMeter meter, bool answering = true)
        {
            Meter = meter;
            if (answering)
            {
                meter.Start(m_Pair.PortB);
            }
        }

        public TMeter Meter { get; }

        /// <summary> The product's end of the line. </summary>
        public string Port => m_Pair.PortA;

        /// <summary>
        /// The requests the meter took, once there are at least the given number (it records a
        /// request just after answering it, so the last one may come in a moment after its answer).
        /// </summary>
        public List<byte[]> Requests(int atLeast)
        {
            for (var i = 0; i < 200 && Meter.Requests.Count < atLeast; i++)
            {
                Thread.Sleep(10);
            }
            lock (Meter.Requests)
            {
                return Meter.Requests.ToList();
            }
        }

        public TProduct Join<TProduct>(TProduct product, DeviceController controller, IDeviceControllerUserInterface person = null, bool open = true) where TProduct : ControlledDevice
        {
            product.Controller = controller;
            Attach(controller, person, open);
            return product;
        }

        /// <summary>
        /// Joins the product to the controller its settings choose, built alone
        /// (CreateChosenController) and opened without an operator, as a job's set-up does.
        /// </summary>
        public TProduct JoinChosen<TProduct>(TProduct product, bool open = true) where TProduct : ControlledDevice
            => Join(product, product.CreateChosenController(), null, open);

        /// <summary>
        /// Joins the product as the device set-up does: it applies its settings (builds its chosen
        /// controller), the controller gets the port, then OpenAccess with a quiet operator.
        /// </summary>
        public TProduct JoinApplied<TProduct>(TProduct product, bool open = true) where TProduct : ControlledDevice
        {
            Assert.True(product.ApplySettings());
            Attach(product.Controller, new Operator { Quiet = true }, open);
            return product;
        }

        /// <summary> Gives the instrument a new TController on the line, opened with an operator. </summary>
        public TController Open<TController>(ControlledDevice device) where TController : DeviceController, new()
        {
            var controller = new TController();
            Join(device, controller, new Operator());
            return controller;
        }

        /// <summary>
        /// Names the port in the controller's settings, applies them when asked (as the protocol
        /// tests set a controller up) and opens access for the person.
        /// </summary>
        public TController Attach<TController>(TController controller, IDeviceControllerUserInterface person = null, bool open = true, bool apply = false) where TController : DeviceController
        {
            m_Controller = controller;
            ((SerialPortDeviceControllerSettings)controller.ControllerSettings).PortName = Port;
            if (apply)
            {
                controller.ApplySettings();
            }
            if (open)
            {
                Assert.True(controller.OpenAccess(person));
            }
            return controller;
        }

        public void Dispose()
        {
            m_Controller?.CloseAccess(null);
            Meter.Dispose();
            m_Pair.Dispose();
        }
    }
}
