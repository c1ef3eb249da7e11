using System.Text;
using Stubs.Devices;
using Stubs.Devices.MPI;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.FS.Families.MRU200;
using Telbetor.Devices.Products.Major.MRU.MRU120;
using Telbetor.Devices.Products.Major.MRU.MRU200;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    /// <summary>
    /// The MRU-200 and MRU-120 speak the FS protocol of the MPI-520 (its stand-in, FsMeter, is
    /// shared with the MPI tests); their products and coefficient maps are their own.
    /// </summary>
    public class Mru200Tests
    {
        private static ControlledDevice Join(Bench<FsMeter> bench, string model) => model == "MRU-200"
            ? bench.Join(new MRU200(), new MRU200SerialController())
            : bench.Join(new MRU120(), new MRU120SerialController());

        [Theory]
        [InlineData("MRU-200")]
        [InlineData("MRU-120")]
        public void EachMruOfTheFsLineIsIdentifiedAndItsControllerTested(string model)
        {
            using var bench = new Bench<FsMeter>(new FsMeter(model + " 1.02", 0x80));
            bench.Meter.Files["SYSTEM/SERIAL"] = Encoding.ASCII.GetBytes("MR0200");
            var mru = Join(bench, model);

            var test = ((IControllerTestability)mru).TestOpenedController();
            var found = ((IDiscoverableDeviceController)mru).ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal((model, "MR0200", "1.02"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
        }

        /// <summary>
        /// Searching the ports, the MRU-200 controller takes any earth meter of the line (MRU or
        /// GMG) and nothing else, and leaves the port closed.
        /// </summary>
        [Theory]
        [InlineData("GMG-500 1.00", true)]
        [InlineData("MPI-520 1.05", false)]
        public void TheClosedControllerTestTakesOnlyEarthMeters(string identity, bool accepted)
        {
            using var bench = new Bench<FsMeter>(new FsMeter(identity, 0x80));
            var mru = bench.Join(new MRU200(), new MRU200SerialController());

            Assert.Equal(accepted, mru.TestClosedController().TestResult);
            Assert.False(mru.Realizer.SerialPort.IsOpen);
        }

        [Theory]
        [InlineData("MRU-200", 0x76)]
        [InlineData("MRU-120", 118)]
        public void CoefficientsStepsAndSerialNumberAreStoredInTheMeter(string model, int batterySlot)
        {
            using var bench = new Bench<FsMeter>(new FsMeter(model + " 1.02", 0x80));
            var mru = Join(bench, model);
            var calibration = (Telbetor.Devices.Products.Communication.FS.ICoefficientsKnobOperation)mru;

            var index = calibration.GetMemoryLocation("COEF_BATTERY_R0_B");
            calibration.SaveCoeffcients(index, 0.0125f, 96f);
            calibration.LoadCoeffcients(ref index, out var a, out var b);
            calibration.WriteCalibratedSteps((byte)CalibratedStepsEnum.GENERATOR);
            calibration.SetSerialNumber("MR4711");

            Assert.Equal((batterySlot, 0.0125f, 96f), ((int)index, a, b));
            Assert.Equal(new[] { 0.0125f, 96f }, bench.Meter.Slots[(ushort)batterySlot].Take(2));
            Assert.Equal(new byte[] { 0x04 }, bench.Meter.Files["SYSTEM/CALSTEPS"]);
            Assert.Equal("MR4711", Encoding.ASCII.GetString(bench.Meter.Files["SYSTEM/SERIAL"]));
        }

        /// <summary>
        /// A current measurement with the ERP1 clamp names the clamp in its four bytes, as the other
        /// clamps are named.
        /// </summary>
        [Fact]
        public void TheCurrentMeasurementFrameNamesTheErp1Clamp()
        {
            var frame = (byte[])typeof(MRU200FrameBuilder).GetMethod("CreateMeasureCurrentFrame", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new MRU200FrameBuilder(), new object[] { FrequencyEnum.Frequency50, ClampTypesEnum.ERP1 });

            Assert.Equal(new byte[] { 0x40, 0x49, 50, 0, (byte)'E', (byte)'R', (byte)'P', (byte)'1' }, frame.Skip(1).Take(8));
        }

        /// <summary>
        /// The three-pole clamps pre-measure reads its whole reply: voltage, frequency and current
        /// after four leading bytes, then the status byte and the CRC.
        /// </summary>
        [Fact]
        public void TheThreePoleClampsPreMeasureReadsVoltageFrequencyAndCurrent()
        {
            using var bench = new Bench<ClampsPreMeasureMeter>(new ClampsPreMeasureMeter());
            var communication = ((MRU200SerialController)bench.Join(new MRU200(), new MRU200SerialController()).Controller).SerialCommunication;

            var result = (PreMeasureContainter)communication.GetType().GetMethod("PreMasureRe3PClamps", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(communication, null);

            Assert.Equal((12.5, 50.0, 0.25, true), (result.Voltage, result.Frequency, result.Current, result.Errors[ReMeasureContainterError.TemperatureError]));
        }

        /// <summary> Answers each request (length byte, letters, CRC) with a three-pole clamps pre-measure reply. </summary>
        private sealed class ClampsPreMeasureMeter : SerialDevice
        {
            protected override int Handle(byte[] received)
            {
                if (received.Length < received[0] + 3)
                {
                    return 0;
                }
                Send(MpiCrc.Append(MpiCrc.Ccitt, new byte[4].Concat(BitConverter.GetBytes(12.5)).Concat(BitConverter.GetBytes(50.0)).Concat(BitConverter.GetBytes(0.25)).Concat(new byte[] { 0x04 }).ToArray()));
                return received[0] + 3;
            }
        }
    }
}
