using Stubs.Devices.MIC;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Containers;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC2ObvoLix.MICRS;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC5;
using Xunit;
using Mic2Product = Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC2ObvoLix.MIC2ObvoLix;

namespace Telbetor.Tests.MIC
{
    /// <summary>
    /// The MIC-2 (ObvoLix), the MIC-5 and the MIC-RS through their product classes; the MIC-5 answers
    /// a shorter identification, found by the third length the product tries; the MIC-RS keeps a
    /// shorter calibration block under its CRC (0x00..0x87).
    /// </summary>
    public class Mic2FamilyTests
    {
        [Theory]
        [InlineData("MIC-2 2.01", 18, "MIC-2")]
        [InlineData("MIC-5 1.02", 16, "MIC-5")]
        [InlineData("MIC-RS 3.00", 18, "MIC-RS")]
        public void TheMeterMeasuresInsulationAtTheVoltageSetAndKeepsItsCalibration(string identity, int length, string name)
        {
            // MIC-5 answers a 16-byte identification, the others 18. The CRC block ends at 0x87
            // for the MIC-RS and at 0xAF for the others.
            var meter = new Mic2Meter(identity, length, crcEnd: name == "MIC-RS" ? 0x87 : 0xAF);
            using (var line = new Bench<Mic2Meter>(meter))
            {
                // The MIC-RS product uses the same MIC2ObvoLixSerialController as the MIC-2.
                ControlledDevice mic = name == "MIC-2" ? Bench.Open(new Mic2Product { Controller = new MIC2ObvoLixSerialController() }, line.Port)
                    : name == "MIC-5" ? Bench.Open(new MIC5 { Controller = new MIC5SerialController() }, line.Port)
                    : Bench.Open(new MICRS { Controller = new MIC2ObvoLixSerialController() }, line.Port);
                var found = ((IDiscoverableDeviceController)mic).ObtainDeviceDiscoveryParameters();
                var mic2 = (IMIC2)mic;
                var measure = (IMIC2Measure)mic;
                mic2.SetVoltageHv(500);
                // Tuple parts are evaluated left to right, so resistance is read before voltage.
                var (resistance, voltage) = (measure.ReadResistance(), measure.ReadVoltage());
                measure.StopMeasure();
                // The coefficient is set between ReadMemory and UpdateMemory; the assertions on
                // bytes 48..51 and on CalibrationValid check that it reached the meter.
                mic2.ReadMemory();
                mic2.SetIntoInternalMemory(CoefficientsNames.VoltDc2A, 0.5f);
                mic2.UpdateMemory();

                // The version is the second word of the identity, e.g. "2.01" from "MIC-2 2.01".
                Assert.Equal((name, "00123456", identity.Split(' ')[1]), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
                Assert.Equal((1500f, 500f), (resistance, voltage));
                Assert.Equal(0, meter.TestVoltage);
                // 0.5f (0x3F000000) sits low byte first at byte 48.
                Assert.Equal(new byte[] { 0, 0, 0, 0x3F }, meter.Memory.Skip(48).Take(4));
                Assert.True(meter.CalibrationValid);
            }
        }
    }
}
