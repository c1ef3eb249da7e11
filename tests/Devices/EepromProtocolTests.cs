using System;
using System.Linq;
using System.Text;
using Stubs.Devices;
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
        private static AKUTESTER1 Tester(PtyPair pair)
        {
            var tester = new AKUTESTER1();
            tester.ApplySettings();
            tester.Realizer.ControllerSettings.PortName = pair.PortA;
            tester.Realizer.ApplySettings();
            Assert.True(tester.Realizer.OpenAccess(null));
            return tester;
        }

        [Fact]
        public void TesterIsRecognisedAndKeepsACoefficientInItsMemory()
        {
            using (var pair = new PtyPair())
            using (var meter = new EepromMeter("AKUTESTER1 1.02", 0x400))
            {
                meter.Start(pair.PortB);
                var tester = Tester(pair);

                Assert.True(tester.TestOpenedController().TestResult);
                var found = tester.ObtainDeviceDiscoveryParameters();
                Assert.Equal(("AKUTESTER1", "1.02"), (found.DeviceName, found.SoftwareVersion));

                tester.WriteDeviceParameterIntoMemory(1.25, "COEF_MEAS_U_A", DeviceParameterValueType.Single);
                Assert.Equal(BitConverter.GetBytes(1.25f), meter.Memory.AsSpan(0x10, 4).ToArray());
                Assert.Equal(1.25, tester.ReadDeviceParameterFromMemory("COEF_MEAS_U_A", DeviceParameterValueType.Single));
                tester.Realizer.CloseAccess(null);
            }
        }

        [Fact]
        public void SerialNumberIsStoredAsSixCharactersAndReadBack()
        {
            using (var pair = new PtyPair())
            using (var meter = new EepromMeter("AKUTESTER1 1.02", 0x400))
            {
                meter.Start(pair.PortB);
                var tester = Tester(pair);

                tester.SetSerialNumber("AB1234");

                Assert.Equal("AB1234", Encoding.ASCII.GetString(meter.Memory, 0, 6));
                Assert.Equal("AB1234", tester.GetSerialNumber());
                tester.Realizer.CloseAccess(null);
            }
        }

        [Theory]
        [InlineData(DeviceParameterValueType.Byte, 2.5, "02", 2)]
        [InlineData(DeviceParameterValueType.Int16, -2, "FE-FF", -2)]
        [InlineData(DeviceParameterValueType.UInt16, 40000, "40-9C", 40000)]
        [InlineData(DeviceParameterValueType.Int32, -70000, "90-EE-FE-FF", -70000)]
        [InlineData(DeviceParameterValueType.UInt32, 3000000000, "00-5E-D0-B2", 3000000000)]
        [InlineData(DeviceParameterValueType.Single, 1.25, "00-00-A0-3F", 1.25)]
        public void ParametersAreStoredLowByteFirstInTheirOwnWidth(DeviceParameterValueType type, double value, string stored, double readBack)
        {
            using (var pair = new PtyPair())
            using (var meter = new EepromMeter("AKUTESTER1 1.02", 0x400))
            {
                meter.Start(pair.PortB);
                var tester = Tester(pair);
                var width = stored.Split('-').Length;
                meter.Memory[0x20 + width] = 0x77;

                tester.WriteDeviceParameterIntoMemory(value, "COEF_DAC_U_A", type);

                Assert.Equal(stored + "-77", BitConverter.ToString(meter.Memory, 0x20, width + 1));
                Assert.Equal(readBack, tester.ReadDeviceParameterFromMemory("COEF_DAC_U_A", type));
                tester.Realizer.CloseAccess(null);
            }
        }

        [Fact]
        public void ChecksumOfTheCalibrationBlockIsComputedFromTheMemoryAndStoredAfterIt()
        {
            using (var pair = new PtyPair())
            using (var meter = new EepromMeter("MIC-30 2.01", 32768))
            {
                for (var i = 0; i < 0x9A; i++)
                {
                    meter.Memory[i] = (byte)(i * 13);
                }
                meter.Start(pair.PortB);
                var mic = new MIC30();
                mic.ApplySettings();
                mic.Realizer.ControllerSettings.PortName = pair.PortA;
                mic.Realizer.ApplySettings();
                Assert.True(mic.Realizer.OpenAccess(null));

                mic.UpdateCrc(out var checksums);

                var crc = Crc16.Compute(meter.Memory, 0, 0x9A);
                Assert.Equal(crc, checksums.Single().Item2);
                Assert.Equal(crc, meter.Memory[0x9A] | meter.Memory[0x9B] << 8);
                mic.Realizer.CloseAccess(null);
            }
        }

        public enum Fault { Refused, NoisyLine, Silent }

        [Theory]
        [InlineData(Fault.Refused, typeof(CommandRefusedException))]
        [InlineData(Fault.NoisyLine, typeof(AnswerIncorrectException))]
        [InlineData(Fault.Silent, typeof(NoResponseException))]
        public void AnswerErrorsBecomeTheirExceptions(Fault fault, Type expected)
        {
            using (var pair = new PtyPair())
            using (var meter = new EepromMeter("AKUTESTER1 1.02", 0x400) { WriteProtectedFrom = 0, NoisyLine = fault == Fault.NoisyLine })
            {
                if (fault != Fault.Silent)
                {
                    meter.Start(pair.PortB);
                }
                var tester = Tester(pair);

                var error = Record.Exception(() => tester.WriteDeviceParameterIntoMemory(7, "COEF_MEAS_I_A", DeviceParameterValueType.Byte));

                Assert.IsType(expected, error);
                Assert.Same(tester, ((DeviceBaseException)error).Device);
                tester.Realizer.CloseAccess(null);
            }
        }
    }
}
