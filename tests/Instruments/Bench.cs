using NationalInstruments.VisaNS;
using Stubs.Devices;
using Telbetor.Devices;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    /// <summary>
    /// Joins an instrument as the program does: the device gets its controller, the controller
    /// its settings (a VISA resource on the bus stand-in, or the pty end of a line to a stand-in),
    /// then OpenAccess with the operator's interface.
    /// </summary>
    internal static class Bench
    {
        public static TController OnVisa<TController>(ControlledDevice device, Func<string, string> instrument, OperatorDouble ui = null)
            where TController : DeviceController, new()
        {
            var resource = "USB0::0x1AB1::0x0588::" + Guid.NewGuid().ToString("N").Substring(0, 10) + "::INSTR";
            VisaBus.Connect(resource, instrument);
            var controller = new TController();
            device.Controller = controller;
            ((VisaControllerSettings)controller.ControllerSettings).VisaIdentityPath = resource;
            Assert.True(controller.OpenAccess(ui ?? new OperatorDouble()));
            return controller;
        }

        /// <summary>
        /// A command written without an answer reaches the stand-in a moment later: waits (at
        /// most 3 s) until it shows.
        /// </summary>
        public static void Soon(Func<bool> condition)
        {
            for (var i = 0; i < 300 && !condition(); i++)
            {
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        public static TController Manual<TController>(ControlledDevice device, OperatorDouble ui)
            where TController : DeviceController, new()
        {
            var controller = new TController();
            device.Controller = controller;
            Assert.True(controller.OpenAccess(ui));
            return controller;
        }

        /// <summary>
        /// A line pair with the stand-in on one end; opens controllers on the other end and
        /// closes them, the stand-in and the line when disposed.
        /// </summary>
        public sealed class Line : IDisposable
        {
            private readonly PtyPair m_Pair = new PtyPair();
            private readonly SerialDevice m_StandIn;
            private DeviceController m_Controller;

            public Line(SerialDevice standIn) => m_StandIn = standIn.Start(m_Pair.PortB);

            public TController Open<TController>(ControlledDevice device, OperatorDouble ui = null)
                where TController : DeviceController, new()
            {
                var controller = new TController();
                device.Controller = controller;
                ((SerialPortDeviceControllerSettings)controller.ControllerSettings).PortName = m_Pair.PortA;
                m_Controller = controller;
                Assert.True(controller.OpenAccess(ui ?? new OperatorDouble()));
                return controller;
            }

            public void Dispose()
            {
                m_Controller?.CloseAccess(null);
                m_StandIn.Dispose();
                m_Pair.Dispose();
            }
        }
    }
}
