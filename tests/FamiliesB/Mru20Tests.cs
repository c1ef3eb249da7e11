/*
 * Runs the MRU20 and MRU21 controllers, through their serial controllers, against the Mru20Meter
 * stub, whose identification the Meter helper pads to 16 characters with NULs. The tests cover
 * identification, multiplexer, generator and relay setting, and pre-voltage, integrator and supply
 * measurements. They also cover calibration and serial writes with their CRC, and the MRU-21
 * serial number offset.
 */
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20;
using Telbetor.Devices.Products.Major.MRU.MRU20;
using Telbetor.Devices.Products.Major.MRU.MRU21;
using Xunit;
using static Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20.MRU20Parameters;

namespace Telbetor.Tests.FamiliesB
{
    public class Mru20Tests
    {
        private static Mru20Meter Meter(string identification) => new Mru20Meter(identification.PadRight(16, '\0'));

        [Fact]
        public void TheMru20IsIdentifiedAndItsControllerTested()
        {
            using var bench = new Bench<Mru20Meter>(Meter("MRU-20 1.02"));
            // Serial numbers live as an int at offset 760, and 131073 is reported unchanged as the
            // MRU-20 serial.
            bench.Meter.Put(760, bench.Meter.Bytes(131073));
            var mru = bench.Join(new MRU20(), new MRU20SerialController());

            var test = mru.TestOpenedController();
            var found = mru.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("MRU-20", "131073", "1.02"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
        }

        [Fact]
        public void TheMru20SetsItsMultiplexersAndMeasures()
        {
            using var bench = new Bench<Mru20Meter>(Meter("MRU-20 1.02"));
            var meter = bench.Meter;
            meter.PreVoltages[(byte)PreVoltageMeasureChannel.KNOB] = 0x1234;
            meter.PreVoltages[(byte)PreVoltageMeasureChannel.BATT] = 1200;
            meter.Integrals[(1, 1)] = 0x01020304;
            // The two floats at 432 and 436 fit the supply expected below, from the battery count
            // 1200: 1200 × 0.01 + 0 = 12.0.
            meter.Put(432, meter.Bytes(0.01f));
            meter.Put(436, meter.Bytes(0f));
            var mru = bench.Join(new MRU20(), new MRU20SerialController());

            mru.SetMux(new ResultSetMux(GainMuxMask.Gain2));
            mru.SetMux(new ResultSetMux(RelayMuxMask.K1_Z2));
            mru.SetGenerator(Generator.Generator_125_05);
            mru.SetRelays(Relay.Relay_H);
            var knob = mru.MeasurePreVoltage(PreVoltageMeasureChannel.KNOB);
            var integral = mru.MeasureIntegrator(new ResultSetMeasureIntegrator(GeneratorMainMaskForIntegrator40ms.Generator125Hz));
            var supply = mru.CheckSupply();

            // The gain and the relay mask must land under separate keys of the stub's map, 1 and
            // 3, and nothing else may be written.
            Assert.Equal(new Dictionary<byte, byte> { [1] = 2, [3] = 5 }, meter.Multiplexers);
            Assert.Equal(((byte)2, (byte)1), (meter.Generator, meter.Relay));
            Assert.Equal((0x1234, 0x01020304u), (knob, integral));
            // The supply is rounded to three places because it is a double worked out from the
            // 1200 count and the float coefficients.
            Assert.Equal((12.0, SupplyVoltageStateEnum.CorrectSupply), (Math.Round(supply.SupplyVoltage, 3), supply.SupplyVoltageState));
        }

        [Fact]
        public void TheMru20CalibrationIsWrittenWithItsCrc()
        {
            using var bench = new Bench<Mru20Meter>(Meter("MRU-20 1.02"));
            var mru = bench.Join(new MRU20(), new MRU20SerialController());

            mru.WriteDeviceParameterIntoMemory(0.75, "USE_125Hz_S0_120ms_A", DeviceParameterValueType.Single);
            mru.SetSerialNumber("4242");
            mru.UpdateCrc(out var crcs);

            var meter = bench.Meter;
            // The double 0.75 is stored as a single-precision float at 560, the address this
            // parameter name maps to.
            Assert.Equal(0.75f, meter.Single(560));
            Assert.Equal("4242", mru.GetSerialNumber());
            // The CRC covers memory 0 to 765 and is stored as a word at 766, right after it.
            // UpdateCrc reports it as its only block.
            Assert.Equal(meter.MemoryCrc(0, 765), meter.Word(766));
            Assert.Equal(meter.Word(766), crcs.Single().Item2);
        }

        /// <summary>
        /// The MRU-21 numbers its meters "AJ" and four digits, kept as 600000 + number; a meter never
        /// numbered reads as AJ0001.
        /// </summary>
        [Theory]
        [InlineData(601234, "AJ1234")]
        [InlineData(0, "AJ0001")]
        public void TheMru21KeepsItsSerialNumberOverSixHundredThousand(int stored, string serialNumber)
        {
            using var bench = new Bench<Mru20Meter>(Meter("MRU-21 1.00"));
            // The raw int is put in before the controller joins. 601234 minus 600000 gives the
            // four digits of "AJ1234".
            bench.Meter.Put(760, bench.Meter.Bytes(stored));
            var mru = bench.Join(new MRU21(), new MRU21SerialController());

            Assert.Equal(serialNumber, mru.GetSerialNumber());
            mru.SetSerialNumber("AJ0777");
            // Setting "AJ0777" writes 600000 + 777 = 600777 back to the same offset, 760.
            Assert.Equal(600777, BitConverter.ToInt32(bench.Meter.Memory, 760));
        }
    }
}
