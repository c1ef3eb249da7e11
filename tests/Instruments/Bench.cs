using NationalInstruments.VisaNS;
using Telbetor.Devices;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    /// <summary>
    /// Joins an instrument as the program does: the device gets its controller, the controller
    /// its settings (a VISA resource on the bus stand-in; the pty end of a line to a stand-in is
    /// Bench&lt;TMeter&gt;.Open), then OpenAccess with the operator's interface.
    /// </summary>
    internal static class Bench
    {
        public static TController OnVisa<TController>(ControlledDevice device, Func<string, string> instrument)
            where TController : DeviceController, new()
        {
            var resource = "USB0::0x1AB1::0x0588::" + Guid.NewGuid().ToString("N").Substring(0, 10) + "::INSTR";
            VisaBus.Connect(resource, instrument);
            var controller = new TController();
            device.Controller = controller;
            ((VisaControllerSettings)controller.ControllerSettings).VisaIdentityPath = resource;
            Assert.True(controller.OpenAccess(new Operator()));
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

        public static TController Manual<TController>(ControlledDevice device, Operator ui)
            where TController : DeviceController, new()
        {
            var controller = new TController();
            device.Controller = controller;
            Assert.True(controller.OpenAccess(ui));
            return controller;
        }
    }
}
