/*
 * Tests the MMR-640, MMR-650, MMR-6500 and MMR-6700 controllers against a simulated MmrMeter whose
 * measuring-controller name decides whether a model accepts it. The tests cover identification,
 * range and generator setup with resistance, voltage, current and temperature readings, the worded
 * status report, and calibration memory and serial number written with their CRCs. A private frame
 * builder is reached by reflection.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.Devices.Products.Major.Others.MMR650.MMR6500;
using Xunit;
using Mmr640 = Telbetor.Devices.Products.Major.Others.MMR650.MMR640;
using Mmr650 = Telbetor.Devices.Products.Major.Others.MMR650.MMR650;
using Mmr6700 = Telbetor.Devices.Products.Major.Others.MMR650.MMR6700;

namespace Telbetor.Tests.FamiliesA
{
    public class MmrTests
    {
        /// <summary>
        /// Rows pair each model with its own controller name, except the last, where MMR650 meets
        /// AFE100 and must be rejected. Discovery still returns the reported name, serial and
        /// version even then.
        /// </summary>
        [Theory]
        [InlineData("MMR640", "AFE640", true)]
        [InlineData("MMR650", "AFE10A", true)]
        [InlineData("MMR6500", "AFE100", true)]
        [InlineData("MMR6700", "AFE200", true)]
        [InlineData("MMR650", "AFE100", false)]
        public void EachMeterIsIdentifiedByItsMeasuringController(string model, string controllerName, bool accepted)
        {
            using var bench = new Bench<MmrMeter>(new MmrMeter(controllerName));
            // The default arm serves MMR6700, the only other model string the rows use.
            ControlledDevice meter = model switch
            {
                "MMR640" => bench.Join(new Mmr640.MMR640(), new Mmr640.MMR640SerialController()),
                "MMR650" => bench.Join(new Mmr650.MMR650(), new Mmr650.MMR650SerialController()),
                "MMR6500" => bench.Join(new MMR6500(), new MMR6500SerialController()),
                _ => bench.Join(new Mmr6700.MMR6700(), new Mmr6700.MMR6700SerialController())
            };

            // The meter is held as ControlledDevice, so the test and discovery interfaces are
            // reached by casting.
            var test = ((IControllerTestability)meter).TestOpenedController();
            var found = ((IDiscoverableDeviceController)meter).ObtainDeviceDiscoveryParameters();

            Assert.Equal(accepted, test.TestResult);
            Assert.Equal((controllerName, "MR0001", "1.02b03"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
        }

        [Fact]
        public void TheMeterTakesItsSetupAndMeasures()
        {
            using var bench = new Bench<MmrMeter>(new MmrMeter("AFE100"));
            var mmr = bench.Join(new MMR6500(), new MMR6500SerialController());

            mmr.EnterCalibration();
            mmr.SetCurrentRange(CurrentRangeEnum.RANGE_10A);
            mmr.SetGenerator(PWMEnum.PWM_50HZ);
            mmr.MeasureResistance(out var forward, out var reverse, mmr);
            mmr.MeasureVoltage(out float voltage, out float current, mmr);
            mmr.Measure(MeasurmentTypeEnum.CurrentMeasurment, MeasureDirectionEnum.REVERSE, out var reverseCurrent, mmr);
            mmr.MeasureConnectorTemperature(out var right, out var left, mmr);

            // Calibration leaves the stub in mode 1, the 10 A range byte is stored as sent, and
            // PWM_50HZ reaches the meter as 50.
            Assert.Equal((1, (byte)CurrentRangeEnum.RANGE_10A, (ushort)50), (bench.Meter.Mode, bench.Meter.CurrentRange, bench.Meter.Pwm));
            // Both resistance directions read 0.0433, and the plain and reverse current
            // measurements both read 10.
            Assert.Equal((0.0433f, 0.0433f, 1.25f, 10f, 10f), (forward, reverse, voltage, current, reverseCurrent));
            Assert.Equal((24.5f, 25.5f), (right, left));
        }

        [Fact]
        public void TheMeterReportsItsStateAndWarningsInWords()
        {
            using var bench = new Bench<MmrMeter>(new MmrMeter("AFE100") { GeneratorOverheated = true });
            var mmr = bench.Join(new MMR6500(), new MMR6500SerialController());
            mmr.EnterCalibration();

            mmr.ViewWarningAndStatus(out var status);
            mmr.CheckBananaConnectorProtection(out var connector);

            // Splitting on NewLine with StringSplitOptions.None keeps a final empty element, so
            // the report must end with a line break.
            Assert.Equal(new[] { "Internal states of the meter:", "-Meter state 0", "-Measuring mode: calibration", "-Generator overheated", "-Power supply connected", "" },
                status.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            // Reading the status is expected to clear the current-source errors exactly once and
            // leave the mode at 1.
            Assert.Equal((1, 1), (bench.Meter.CurrentSourceErrorsCleared, (int)bench.Meter.Mode));
            Assert.True(connector);
        }

        [Fact]
        public void TheCalibrationMemoryAndSerialNumberAreWrittenWithTheirCrc()
        {
            using var bench = new Bench<MmrMeter>(new MmrMeter("AFE100"));
            var mmr = bench.Join(new MMR6500(), new MMR6500SerialController());

            // Worked example: 1.5 under R_0_FRW_A lands as a float at byte 512 (0x200). UpdateCrc
            // returns one CRC over the 0x200 bytes from 0x200, and the same value is stored at
            // 0x80. Setting the serial number leaves the CRC of the first 0x7E bytes at 0x7E.
            mmr.WriteDeviceParameterIntoMemory(1.5, "R_0_FRW_A", DeviceParameterValueType.Single);
            mmr.UpdateCrc(out var crcs);
            mmr.SetSerialNumber("MR4242");

            var memory = bench.Meter.Memory;
            Assert.Equal(1.5f, bench.Meter.ReadFloat(512));
            Assert.Equal(CommandMeter.Crc(memory, 0x200, 0x200), crcs.Single().Item2);
            Assert.Equal(crcs.Single().Item2, BitConverter.ToUInt16(memory, 0x80));
            Assert.Equal(CommandMeter.Crc(memory, 0, 0x7E), BitConverter.ToUInt16(memory, 0x7E));
            Assert.Equal("MR4242", mmr.GetSerialNumber());
        }

        [Fact]
        public void ThePrepareFrameCarriesTheStartCurrentBesideTheLimit()
        {
            // CreatePrepareMeasurement is non-public, so it is invoked by reflection with seven
            // byte arguments. The frame must start with 0x53 followed by those arguments in order,
            // and only its first eight bytes are compared.
            var frame = (byte[])typeof(MMR650FrameBuilder).GetMethod("CreatePrepareMeasurement", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new MMR650FrameBuilder(), new object[] { (byte)4, (byte)1, (byte)0x08, (byte)0xFC, (byte)5, (byte)0xFF, (byte)0xFF });

            Assert.Equal(new byte[] { 0x53, 4, 1, 0x08, 0xFC, 5, 0xFF, 0xFF }, frame.Take(8));
        }
    }
}
