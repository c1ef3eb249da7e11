using Telbetor.Devices;
using Telbetor.Devices.Products.Communication;
using Xunit;

namespace Telbetor.Tests.MIC
{
    /// <summary>
    /// The join of the MIC tests (the meter stand-in is on a Bench&lt;TMeter&gt; line): the one the
    /// calibration program's detection makes, in place of OpenAccess.
    /// </summary>
    internal static class Bench
    {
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
    }
}
