/*
 * Covers the MIC-5010 family through its product classes. One theory runs a full measurement and
 * calibration on MIC-5010 and MIC-15k1, whose coefficient sits at a different address. The other
 * checks only that each product detects a meter answering under its own name and identification
 * length. Both build their product with Open, which pairs each model with its product and serial
 * controller.
 */
using Stubs.Devices.MIC;
using Telbetor.Devices;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010;
using Telbetor.Devices.Products.Major.MIC.MIC5010.MIC10k1;
using Telbetor.Devices.Products.Major.MIC.MIC5010.MIC15k1;
using Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5005;
using Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5050;
using Telbetor.Devices.Products.Major.MIC.MIC5010.QuariRoMP10;
using Xunit;
using Mic5010Product = Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5010.MIC5010;
using Mic5010Controller = Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5010.MIC5010SerialController;

namespace Telbetor.Tests.MIC
{
    /// <summary>
    /// The MIC-5010 family through its product classes: MIC-5010 and MIC-15k1 (its own memory map)
    /// measure and keep their calibration; each product finds its meter by the names it answers to.
    /// </summary>
    public class Mic5010FamilyTests
    {
        [Theory]
        [InlineData("MIC-5010", "U_RISO_1_A", 0x1008)]
        [InlineData("MIC-15k1", "U_RISO_1_A", 0x1810)]
        public void TheMeterMeasuresInsulationAtTheVoltageSetAndKeepsItsCalibration(string model, string coefficient, int address)
        {
            var meter = new Mic5010Meter(model + " 2.01", mic15k1: model == "MIC-15k1");
            using (var line = new Bench<Mic5010Meter>(meter))
            {
                var mic = Open(model, line.Port);
                var found = ((IDiscoverableDeviceController)mic).ObtainDeviceDiscoveryParameters();
                var measurements = (IMeasurements)mic;
                // High voltage to 500; the second step sets it to 0 again, which the test-voltage
                // assertion checks.
                measurements.SetHV(500, false);
                var measure = measurements.MakeMeasuresVoltageCurrent();
                measurements.SetHV(0, false);
                var memory = (IMemoryDeviceParameter)mic;
                memory.WriteDeviceParameterIntoMemory(0.5, coefficient, DeviceParameterValueType.Single);
                ((IUpdateCRC)mic).UpdateCrc(out _);

                Assert.Equal((model, "GH3456", "2.01"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
                Assert.Equal(500f, measure.VoltageAvg);
                Assert.Equal(1500f, measure.VoltageAvg / measure.IuPavg, 3);
                Assert.Equal(0, meter.TestVoltage);
                Assert.Equal(0.5, memory.ReadDeviceParameterFromMemory(coefficient, DeviceParameterValueType.Single));
                // 0.5f (0x3F000000) is stored low byte first at the model's address.
                Assert.Equal(new byte[] { 0, 0, 0, 0x3F }, meter.Memory.Skip(address).Take(4));
                Assert.True(meter.CalibrationValid);
            }
        }

        /// <summary>
        /// The product name and the name the meter answers differ for three cases, e.g. MIC-10k1
        /// finds "MIC-10s1" and MP-10 finds "GMC MP10". MIC-5005 answers 16 bytes, the others 18.
        /// </summary>
        [Theory]
        [InlineData("MIC-5005", "MIC-5005 1.30", 16, "MIC-5005")]
        [InlineData("MIC-10k1", "MIC-10s1 1.30", 18, "MIC-10s1")]
        [InlineData("MIC-5050", "MIC-05s1 1.30", 18, "MIC-05s1")]
        [InlineData("MP-10", "GMC MP10 1.30", 18, "GMC MP10")]
        public void EachProductFindsItsMeterByTheNamesItAnswersTo(string model, string identity, int length, string name)
        {
            var meter = new Mic5010Meter(identity, length);
            using (var line = new Bench<Mic5010Meter>(meter))
            {
                // Only discovery runs here; finding the meter at all is what Bench.Open already
                // asserts.
                var found = ((IDiscoverableDeviceController)Open(model, line.Port)).ObtainDeviceDiscoveryParameters();

                Assert.Equal((name, "1.30"), (found.DeviceName, found.SoftwareVersion));
            }
        }

        /// <summary>
        /// Maps each model to its product and controller; the default branch opens the QuariRoMP10
        /// for "MP-10" and for any model not listed.
        /// </summary>
        private static ControlledDevice Open(string model, string port)
        {
            switch (model)
            {
                case "MIC-5010": return Bench.Open(new Mic5010Product { Controller = new Mic5010Controller() }, port);
                case "MIC-15k1": return Bench.Open(new MIC15k1 { Controller = new MIC15k1SerialController() }, port);
                case "MIC-5005": return Bench.Open(new MIC5005 { Controller = new MIC5005SerialController() }, port);
                case "MIC-10k1": return Bench.Open(new MIC10k1 { Controller = new MIC10k1SerialController() }, port);
                case "MIC-5050": return Bench.Open(new MIC5050 { Controller = new MIC5050SerialController() }, port);
                default: return Bench.Open(new QuariRoMP10 { Controller = new QuariRoMP10SerialController() }, port);
            }
        }
    }
}
