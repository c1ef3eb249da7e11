/*
 * Tests the IRM-1 serial controller against the Irm1Meter stub. The tests cover identification,
 * measurement after coefficients are written, and the CRC and serial number kept in calibration
 * memory. The CRC test recomputes the checksum over the stub's memory and compares it both with
 * what UpdateCrc returned and with what it stored.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.Enums;
using Telbetor.Devices.Products.Major.Others.IRM1.Serial;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class Irm1SerialTests
    {
        [Fact]
        public void TheIrm1IsIdentifiedAndItsControllerTested()
        {
            using var bench = new Bench<Irm1Meter>(new Irm1Meter());
            var irm = bench.Join(new IRM1(), new IRM1SerialController());

            var test = irm.TestOpenedController();
            var found = irm.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("IRM-1", "1.02 0042"), (found.DeviceName, found.SoftwareVersion));
            // After the self-test and discovery, the stub is expected to be in adjustment mode.
            Assert.True(bench.Meter.AdjustmentMode);
        }

        [Fact]
        public void TheIrm1MeasuresItsChannelsWithItsCoefficients()
        {
            using var bench = new Bench<Irm1Meter>(new Irm1Meter());
            var irm = bench.Join(new IRM1(), new IRM1SerialController());
            // Calibration is entered before the coefficients are written.
            irm.EnterCalibration();
            irm.WriteDeviceParameterIntoMemory(0.5, "A_VOLT_0", DeviceParameterValueType.Single);
            irm.WriteDeviceParameterIntoMemory(2, "B_VOLT_0", DeviceParameterValueType.Single);

            irm.VoltageNoScaleMeasure((byte)Channel.IRRADIANCE, out var raw);
            var scaled = irm.Realizer.MeasureScale(Channel.VOLT_0);

            Assert.Equal(812f, raw);
            // Avg and Rms are compared together, with Rms expected at 1.01 times Avg.
            Assert.Equal((117f, 117f * 1.01f), (scaled.Avg, scaled.Rms));
            // 0.5 is exactly representable as a single, so the round trip compares equal without
            // tolerance.
            Assert.Equal(0.5, irm.ReadDeviceParameterFromMemory("A_VOLT_0", DeviceParameterValueType.Single));
        }

        [Fact]
        public void TheIrm1CalibrationMemoryGetsItsCrcAndSerialNumber()
        {
            using var bench = new Bench<Irm1Meter>(new Irm1Meter());
            var irm = bench.Join(new IRM1(), new IRM1SerialController());
            irm.WriteDeviceParameterIntoMemory(1.25, "A_IRR_0", DeviceParameterValueType.Single);

            irm.SetSerialNumber("IR0042");
            // UpdateCrc reports one (region, CRC) pair here, checked with Single() below.
            irm.UpdateCrc(out var crcs);

            // The CRC covers 0x4E bytes from offset 0 and is stored as a ushort directly after
            // them, at 0x4E.
            var crc = CommandMeter.Crc(bench.Meter.Memory, 0, 0x4E);
            Assert.Equal(crc, crcs.Single().Item2);
            Assert.Equal(crc, BitConverter.ToUInt16(bench.Meter.Memory, 0x4E));
            Assert.Equal("IR0042", irm.GetSerialNumber());
        }
    }
}
