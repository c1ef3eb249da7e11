using Stubs.Devices.MIC;
using Telbetor.Devices.Products.Major.MIC.MIC2500;
using Xunit;

namespace Telbetor.Tests.MIC
{
    public class Mic2500Tests
    {
        /// <summary>
        /// The MIC-2500 product offers only its identity; its controller keeps four calibration
        /// blocks, each under its own CRC.
        /// </summary>
        [Fact]
        public void Mic2500IdentifiesItselfAndKeepsTheCrcOfEachCalibrationBlock()
        {
            var meter = new Mic2500Meter();
            using (var line = new Bench<Mic2500Meter>(meter))
            {
                // Join pairs the product with its controller on the line's port.
                var mic = line.Join(new MIC2500(), new MIC2500SerialController());
                var found = mic.ObtainDeviceDiscoveryParameters();
                mic.Realizer.WriteSingle(0x90, 1.5f);
                // The out value holds one CRC per calibration block, so four are expected.
                mic.Realizer.UpdateCrc(out var crcs);

                Assert.Equal(("MIC-2500", "123456", "3.14"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
                Assert.Equal(1.5f, mic.Realizer.ReadSingle(0x90));
                Assert.Equal(4, crcs.Count);
                Assert.True(meter.CalibrationValid);
            }
        }
    }
}
