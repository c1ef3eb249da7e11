using System.ComponentModel;
using Stubs.Devices;
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication;
using Xunit;

namespace Telbetor.Tests.MIC
{
    /// <summary>
    /// The bench of the MIC tests: a meter stand-in on one end of a line, the product on the other.
    /// </summary>
    internal static class Bench
    {
        public static PtyPair Plug(SerialDevice meter)
        {
            var line = new PtyPair();
            meter.Start(line.PortB);
            return line;
        }

        /// <summary>
        /// Points the product's controller at the port, finds the meter there (TestClosedController,
        /// as the calibration program's detection does) and opens the port for the orders.
        /// </summary>
        public static T Open<T>(T product, string port)
            where T : ControlledDevice, IControllerTestability, IAccess
        {
            ((ParameterizedDeviceController<SerialPortDeviceControllerSettings>)product.Controller).ControllerSettings.PortName = port;
            var found = product.TestClosedController();
            Assert.True(found.TestResult, found.TestMessage);
            Assert.True(product.InitializeSerialPort());
            return product;
        }

        /// <summary>
        /// The background runner a session's user interface gives a controller, running each
        /// procedure in place: no window and no message loop, which under Mono must not run on two
        /// threads at once (the upgrade tool's test pumps one).
        /// </summary>
        public static IBackgroundProcedureController Runner() => new InPlaceRunner();

        private sealed class InPlaceRunner : IBackgroundProcedureController
        {
            public void Run(BackgroundProcedure procedure, string message) => procedure();

            public void Run(BackgroundProcedure procedure, BackgroundProcedureMessenger messenger) => procedure();

            public void RunWithProgress(BackgroundProcedureWithProgress procedure, string message) => procedure(new BackgroundWorker());

            public void RunWithProgress(BackgroundProcedureWithProgress procedure, BackgroundProcedureMessenger messenger) => procedure(new BackgroundWorker());
        }
    }
}
