/*
 * Tests the CMP1015PV clamp meter over Bluetooth and as a virtual module. The first test registers
 * a simulated device in BluetoothRange. Whatever is written to it is fed to the stub meter, and
 * each frame the stub returns is sent back on the notify characteristic. It then discovers through
 * the controller and checks the decoded reading, the text handed to the reading callback and the
 * link callbacks. The second test registers no device and relies on the virtual module alone.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Enums;
using Telbetor.Devices.Products.Major.CMP.CMP1015PV;
using Windows.Devices.Bluetooth;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class Cmp1015PvTests
    {
        [Fact]
        public void TheClampMeterIsFoundOverBluetoothAndAnswersAPingWithItsReading()
        {
            var meter = new Cmp1015PvMeter();
            var notify = new Guid(Cmp1015PvController.NotifyUuid);
            // The callback ignores which characteristic was written. Every frame that
            // meter.Written produces goes out as a notification on the notify UUID.
            BluetoothRange.Add(0xC0FFEE101501, Cmp1015PvMeter.Name, new Guid(Cmp1015PvController.ServiceUuid), new[] { notify, new Guid(Cmp1015PvController.WriteUuid) },
                (characteristic, data, send) => meter.Written(data).ToList().ForEach(frame => send(notify, frame)));
            // The registered address is removed in finally, so a failed assertion cannot leave the
            // simulated device in range for other tests.
            try
            {
                var cmp = new Cmp1015Pv { Realizer = new Cmp1015PvController() };
                var readings = new List<string>();
                var links = new List<bool>();
                // A slow receiver of the reading: the ping returns only once the reading is handed on.
                cmp.AttachCommunication(text => { Thread.Sleep(200); readings.Add(text); }, links.Add);

                var found = cmp.Realizer.ObtainDeviceDiscoveryParameters();

                Assert.True(found.OperationResult);
                // Both values come from the same measurement container: the float main value and
                // the knob position byte, compared with the VoltageAc function.
                Assert.Equal((230.4f, (byte)DmmMeasureFunction.VoltageAc), ((float)cmp.GetMeasurments().ContainerResults[IdValueEnum.ID_VALUE_FLOAT_MAIN_VALUE],
                    (byte)cmp.GetMeasurments().ContainerResults[IdValueEnum.ID_VALUE_UINT8_KNOB_POSITION]));
                // Single() fails unless exactly one reading text was delivered. Pings equal to 1
                // means discovery sent exactly one ping to the stub.
                Assert.Equal(("230.4 V AC", 1), (readings.Single(), meter.Pings));
                // Distinct() equal to { true } requires at least one link report, and every report
                // must be true.
                Assert.Equal(new[] { true }, links.Distinct());
                // Access is closed while the device is still registered, before finally removes
                // it.
                cmp.Realizer.CloseAccess(null);
            }
            finally
            {
                BluetoothRange.Remove(0xC0FFEE101501);
            }
        }

        [Fact]
        public void TheVirtualClampMeterShowsWhatItIsSetTo()
        {
            var cmp = new Cmp1015Pv { Realizer = new Cmp1015PvController() };
            var readings = new List<string>();
            cmp.AttachCommunication(readings.Add, _ => { });
            // The virtual flag is set after AttachCommunication, and discovery still succeeds with
            // no Bluetooth device registered.
            cmp.VirtualModule = true;

            cmp.VirtualSetDmmMeasureFunction(DmmMeasureFunction.CurrentDc, 12.5f);

            Assert.True(cmp.Realizer.ObtainDeviceDiscoveryParameters().OperationResult);
            Assert.Equal(12.5f, (float)cmp.GetMeasurments().ContainerResults[IdValueEnum.ID_VALUE_FLOAT_MAIN_VALUE]);
            // Setting the function produces exactly one reading text, built from the value and the
            // function.
            Assert.Equal(new[] { "12.5 A DC" }, readings);
        }
    }
}
