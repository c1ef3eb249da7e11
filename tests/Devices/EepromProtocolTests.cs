/*
 * Drives an AKUTESTER1 and a MIC30 against a Bench wrapping an EepromMeter, whose Memory array the
 * tests seed and read directly. Each test builds a fresh bench, applies the product's settings and
 * attaches its Realizer. It then checks each result twice: through the product's own methods and
 * in the bytes the meter holds. Answer faults are chosen by properties set on the meter before the
 * bench is built.
 */
using System;
using System.Linq;
using System.Text;
using Stubs.Devices.Devices;
using Telbetor.Devices;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Major.MIC.MIC30.MIC30;
using Telbetor.Devices.Products.Major.Others.AKUTESTER1;
using Xunit;

namespace Telbetor.Tests.Devices
{
    /// <summary>
    /// The EEPROM protocol as the battery tester speaks it: product -> its serial controller ->
    /// EEPROM communication -> frame builder -> serial port -> socat line -> meter stand-in.
    /// </summary>
    [Collection("Devices")]
    public class EepromProtocolTests
    {
        /// <summary>
        /// Settings are applied before the Realizer is attached with apply: true, and every
        /// AKUTESTER1 test gets its tester this way.
        /// </summary>
        private static AKUTESTER1 Tester(Bench<EepromMeter> bench)
        {
            var tester = new AKUTESTER1();
            tester.ApplySettings();
            bench.Attach(tester.Realizer, apply: true);
            return tester;
        }

        [Fact]
        public void TesterIsRecognisedAndKeepsACoefficientInItsMemory()
        {
            using (var bench = new Bench<EepromMeter>(new EepromMeter("AKUTESTER1 1.02", 0x400)))
            {
                var tester = Tester(bench);

                Assert.True(tester.TestOpenedController().TestResult);
                var found = tester.ObtainDeviceDiscoveryParameters();
                Assert.Equal(("AKUTESTER1", "1.02"), (found.DeviceName, found.SoftwareVersion));

                tester.WriteDeviceParameterIntoMemory(1.25, "COEF_MEAS_U_A", DeviceParameterValueType.Single);
                // COEF_MEAS_U_A is expected at address 0x10 as the four bytes BitConverter gives
                // for the float 1.25.
                Assert.Equal(BitConverter.GetBytes(1.25f), bench.Meter.Memory.AsSpan(0x10, 4).ToArray());
                Assert.Equal(1.25, tester.ReadDeviceParameterFromMemory("COEF_MEAS_U_A", DeviceParameterValueType.Single));
            }
        }

        [Fact]
        public void SerialNumberIsStoredAsSixCharactersAndReadBack()
        {
            using (var bench = new Bench<EepromMeter>(new EepromMeter("AKUTESTER1 1.02", 0x400)))
            {
                var tester = Tester(bench);

                tester.SetSerialNumber("AB1234");

                // The serial number fills the first six bytes of memory as ASCII characters.
                Assert.Equal("AB1234", Encoding.ASCII.GetString(bench.Meter.Memory, 0, 6));
                Assert.Equal("AB1234", tester.GetSerialNumber());
            }
        }

        /// <summary>
        /// Each row gives the type, the value written, the bytes expected at 0x20 and the value
        /// read back. A Byte write of 2.5 stores 02 and reads back 2, and UInt16 40000 stores 40-9C
        /// because 0x9C40 is 40000.
        /// </summary>
        [Theory]
        [InlineData(DeviceParameterValueType.Byte, 2.5, "02", 2)]
        [InlineData(DeviceParameterValueType.Int16, -2, "FE-FF", -2)]
        [InlineData(DeviceParameterValueType.UInt16, 40000, "40-9C", 40000)]
        [InlineData(DeviceParameterValueType.Int32, -70000, "90-EE-FE-FF", -70000)]
        [InlineData(DeviceParameterValueType.UInt32, 3000000000, "00-5E-D0-B2", 3000000000)]
        [InlineData(DeviceParameterValueType.Single, 1.25, "00-00-A0-3F", 1.25)]
        public void ParametersAreStoredLowByteFirstInTheirOwnWidth(DeviceParameterValueType type, double value, string stored, double readBack)
        {
            using (var bench = new Bench<EepromMeter>(new EepromMeter("AKUTESTER1 1.02", 0x400)))
            {
                var tester = Tester(bench);
                // The width is the count of hyphen-separated bytes, and 0x77 is placed just past
                // it; comparing width + 1 bytes afterwards shows the write stayed within its own
                // width.
                var width = stored.Split('-').Length;
                bench.Meter.Memory[0x20 + width] = 0x77;

                tester.WriteDeviceParameterIntoMemory(value, "COEF_DAC_U_A", type);

                Assert.Equal(stored + "-77", BitConverter.ToString(bench.Meter.Memory, 0x20, width + 1));
                Assert.Equal(readBack, tester.ReadDeviceParameterFromMemory("COEF_DAC_U_A", type));
            }
        }

        [Fact]
        public void ChecksumOfTheCalibrationBlockIsComputedFromTheMemoryAndStoredAfterIt()
        {
            // The first 0x9A bytes are filled with i * 13 cut to a byte, so byte 20 holds 260 &
            // 0xFF = 4 and the checksum covers varied data.
            var meter = new EepromMeter("MIC-30 2.01", 32768);
            for (var i = 0; i < 0x9A; i++)
            {
                meter.Memory[i] = (byte)(i * 13);
            }
            using (var bench = new Bench<EepromMeter>(meter))
            {
                var mic = new MIC30();
                mic.ApplySettings();
                bench.Attach(mic.Realizer, apply: true);

                // UpdateCrc is expected to report exactly one checksum, equal to Crc16 over bytes
                // 0 to 0x99, and to store it low byte first at 0x9A and 0x9B.
                mic.UpdateCrc(out var checksums);

                var crc = Crc16.Compute(meter.Memory, 0, 0x9A);
                Assert.Equal(crc, checksums.Single().Item2);
                Assert.Equal(crc, meter.Memory[0x9A] | meter.Memory[0x9B] << 8);
            }
        }

        /// <summary>
        /// Picks how the meter misbehaves in the theory below.
        /// </summary>
        public enum Fault { Refused, NoisyLine, Silent }

        [Theory]
        [InlineData(Fault.Refused, typeof(CommandRefusedException))]
        [InlineData(Fault.NoisyLine, typeof(AnswerIncorrectException))]
        [InlineData(Fault.Silent, typeof(NoResponseException))]
        public void AnswerErrorsBecomeTheirExceptions(Fault fault, Type expected)
        {
            // WriteProtectedFrom is 0 in every row, and the Refused row relies on it alone.
            // NoisyLine is set only for the NoisyLine row, and the bench's second argument is
            // false only for Silent.
            using (var bench = new Bench<EepromMeter>(new EepromMeter("AKUTESTER1 1.02", 0x400) { WriteProtectedFrom = 0, NoisyLine = fault == Fault.NoisyLine }, fault != Fault.Silent))
            {
                var tester = Tester(bench);

                var error = Record.Exception(() => tester.WriteDeviceParameterIntoMemory(7, "COEF_MEAS_I_A", DeviceParameterValueType.Byte));

                Assert.IsType(expected, error);
                // Each mapped exception is a DeviceBaseException that carries the tester it came
                // from.
                Assert.Same(tester, ((DeviceBaseException)error).Device);
            }
        }
    }
}
