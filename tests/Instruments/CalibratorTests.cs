using Stubs.Devices.Instruments;
using Telbetor.Devices;
using Telbetor.Devices.Specialized.Calibrator;
using Telbetor.Devices.Specialized.Calibrator.Fluke5502A;
using Telbetor.Devices.Specialized.InfraredCalibrator;
using Telbetor.Devices.Specialized.InfraredCalibrator.Fluke418X;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    [Collection("Instruments")]
    public class CalibratorTests
    {
        [Fact]
        public void Fluke5502ASetsAnOutputSwitchesItOnAndToStandby()
        {
            var calibrator = ScpiModels.Fluke5502A();
            var standIn = new ScpiSerialDevice(calibrator);
            using (var line = new Bench<ScpiSerialDevice>(standIn))
            {
                var fluke = line.Open<Fluke5502ASerialController>(new CalibratorDevice());

                fluke.SetDCCurrent(0.5);
                Assert.Equal("0.50000000 A, 0.00000000 HZ", calibrator.Setting("OUT"));
                Assert.Equal("1", calibrator.Setting("OPER"));

                fluke.SetAllCalibratorOutputsOff();
                // Switching to standby is written without an answer, so its effect is polled
                // through Soon instead of being checked at once.
                Bench.Soon(() => calibrator.Setting("OPER") == "0");
            }
        }

        [Fact]
        public void ThreePhasesCalibratorTellsItsTypeThroughTheIdentificationInterface()
        {
            IDeviceTypeIdentification calibrator = new ThreePhasesCalibratorDevice();

            Assert.Equal(DeviceTypes.ThreePhaseCalibrator, calibrator.DeviceTypeId());
        }
    
        [Fact]
        public void Fluke4180HoldsTheSetTemperatureAndEmissivityWithinItsRange()
        {
            var calibrator = ScpiModels.Fluke4180();
            using (var line = new Bench<ScpiSerialDevice>(new ScpiSerialDevice(calibrator)))
            {
                var fluke = line.Open<Fluke4180SerialController>(new InfraredCalibratorDevice());

                fluke.SetEnable(true);
                // The enable call returns nothing to check; the set calls report success, and the
                // reads afterwards must give back exactly the values set.
                Assert.True(fluke.SetTemperature(35.5));
                Assert.True(fluke.SetEmissivity(0.97));
                Assert.Equal(35.5, fluke.ReadTemperature());
                Assert.Equal(0.97, fluke.ReadEmissivity());
                Assert.True(fluke.CheckTemperatatureIsStable());
                // 150 lies outside the range the controller accepts, and it throws instead of
                // returning false.
                Assert.Throws<ArgumentOutOfRangeException>(() => fluke.SetTemperature(150));
            }
        }

        [Fact]
        public void Fluke4180ReadsAReplyThatEndsInABareCarriageReturn()
        {
            var calibrator = ScpiModels.Fluke4180();
            // With replies ending in a bare carriage return, reading 35.25 back passes only if the
            // controller also splits replies on that ending.
            calibrator.ReplyEnd = "\r";
            using (var line = new Bench<ScpiSerialDevice>(new ScpiSerialDevice(calibrator)))
            {
                var fluke = line.Open<Fluke4180SerialController>(new InfraredCalibratorDevice());

                fluke.SetEnable(true);
                Assert.True(fluke.SetTemperature(35.25));
                Assert.Equal(35.25, fluke.ReadTemperature());
            }
        }
    }
}
