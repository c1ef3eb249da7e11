using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.OffLine;
using Xunit;
using Offline = Telbetor.Devices.Products.Major.Offline;

namespace Telbetor.Tests.FamiliesB
{
    public class OfflineTests
    {
        /// <summary>
        /// A meter read by hand is set up from its settings like any other, opened with the
        /// operator's interface without a line or a message, and named by its product; there is
        /// nothing to discover.
        /// </summary>
        [Theory]
        [InlineData(typeof(Offline.CMP1010.CMP1010), "CMP-1010")]
        [InlineData(typeof(Offline.MRU.MRU30.MRU30), "MRU-30")]
        [InlineData(typeof(Offline.LP.LP1.LP1), "LP-1")]
        [InlineData(typeof(Offline.P4.P4), "P-4")]
        public void AnOfflineMeterIsOpenedThroughTheOperatorsInterface(Type product, string name)
        {
            var meter = (ControlledDevice)Activator.CreateInstance(product);
            var person = new Operator();

            Assert.True(meter.ApplySettings());
            var controller = (OfflineDeviceSerialController)meter.Controller;

            Assert.Equal(string.Empty, meter.ValidateSettings());
            Assert.True(controller.OpenAccess(person));
            Assert.Equal((name, name), (meter.Name, controller.ObtainDeviceName()));
            Assert.False(controller.ObtainDeviceDiscoveryParameters().OperationResult);
            Assert.True(controller.CloseAccess(person));
            Assert.Empty(person.Messages);
        }
    }
}
