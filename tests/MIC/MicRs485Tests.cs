using Stubs.Devices.MIC;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MICRS485;
using Telbetor.Devices.Products.Major.MIC.MICRS485;
using Xunit;

namespace Telbetor.Tests.MIC
{
    public class MicRs485Tests
    {
        /// <summary>
        /// The MIC-RS485 on its Modbus line: found by name, the measurement chosen sets the test
        /// voltage, resistance and voltage are read back, stop switches the high voltage off.
        /// </summary>
        [Fact]
        public void MicRs485MeasuresInsulationAtTheVoltageOfTheChosenMeasurementAndStops()
        {
            var meter = new MicRs485Meter();
            using (var line = new Bench<MicRs485Meter>(meter))
            {
                var mic = line.Join(new MICRS485(), new MICRS485SerialController(), open: false);
                var test = mic.Realizer.TestClosedController();
                Assert.True(mic.Controller.OpenAccess(null));
                var found = mic.Realizer.ObtainDeviceDiscoveryParameters();
                mic.SetMeasureType(MeasureType.Riso1000V);
                mic.StartMeasure(MeasureMode.Single);
                var (resistance, voltage) = (mic.ReadResistance(), mic.ReadVoltage());
                mic.StopMeasure();

                Assert.True(test.TestResult, test.TestMessage);
                Assert.Equal(("MIC-RS485", "1.04"), (found.DeviceName, found.SoftwareVersion));
                Assert.Equal((1500f, 1000f), (resistance, voltage));
                Assert.Equal(0, meter.TestVoltage);
            }
        }
    }
}
