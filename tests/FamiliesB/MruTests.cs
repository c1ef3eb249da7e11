/*
 * Tests the MRU-30 and MRU-12 controllers over serial against the RangeMeter stub, which the Meter
 * helper builds with the identification padded to 14 NULs. The tests cover line acceptance,
 * identification with byte-swapped serial words, generator and relay setting, and range
 * measurements with their integration time. They also cover the supply check, the diagnostic
 * reset, calibration and serial writes with their CRC, reading stored measurement pages, and the
 * MRU-12 setup reset.
 */
using System.Text;
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU30.Enums;
using Telbetor.Devices.Products.Major.MRU.MRU10.MRU12;
using Telbetor.Devices.Products.Major.MRU.MRU30;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class MruTests
    {
        private static RangeMeter Meter(string identification) => new RangeMeter(identification.PadRight(14, '\0'), true);

        [Fact]
        public void TheMru30IsIdentifiedAndItsControllerTested()
        {
            using var bench = new Bench<RangeMeter>(Meter("MRU-30 1.05"));
            // With each word's bytes swapped, "BA2143" is reported as "AB1234".
            bench.Meter.Put(0x1E4, Encoding.ASCII.GetBytes("BA2143")); // three words, MSB first
            var mru = bench.Join(new MRU30(), new MRU30SerialController());

            var test = mru.TestOpenedController();
            var found = mru.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("MRU-30", "AB1234", "1.05"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
        }

        /// <summary>
        /// Each MRU controller takes only the meters of its own line (MRU-30 or the TE-30 it is sold
        /// as; MRU-10/11/12 for the MRU-1x controllers).
        /// </summary>
        [Theory]
        [InlineData("MRU-30", "TE-30 1.00", true)]
        [InlineData("MRU-30", "MRU-12 1.00", false)]
        [InlineData("MRU-12", "MRU-11 2.01", true)]
        [InlineData("MRU-12", "MRU-30 1.00", false)]
        public void EachControllerAcceptsOnlyItsOwnMeters(string model, string identification, bool accepted)
        {
            using var bench = new Bench<RangeMeter>(Meter(identification));
            // Both controllers are used only through IControllerTestability, so the same assertion
            // covers either line, and acceptance rests on TestOpenedController's result alone.
            IControllerTestability mru = model == "MRU-30"
                ? bench.Join(new MRU30(), new MRU30SerialController())
                : bench.Join(new MRU12(), new MRU12SerialController());

            Assert.Equal(accepted, mru.TestOpenedController().TestResult);
        }

        [Fact]
        public void TheMru30SetsItsOutputsAndMeasures()
        {
            using var bench = new Bench<RangeMeter>(Meter("MRU-30 1.05"));
            var meter = bench.Meter;
            meter.Raw[(byte)RangeEnum.RANGE_USE_2] = 1234f;
            meter.Scaled[(byte)RangeEnum.RANGE_USE_2] = 12.5f;
            // The supply expected below fits raw slot 0xFE and the floats at 272 and 276: 1100 ×
            // 0.01 + 0.5 = 11.5.
            meter.Raw[0xFE] = 1100f;
            meter.Put(272, meter.Bytes(0.01f));
            meter.Put(276, meter.Bytes(0.5f));
            var mru = bench.Join(new MRU30(), new MRU30SerialController());
            var range = new MRU30CalibrationRangeDecoder(RangeEnum.RANGE_USE_2);

            mru.SetGenerator(FrequencyEnum.Freq_125Hz, VoltageEnum.Volt_25V);
            mru.SetRelay(new MRU30CalibrationRelayDecoder(RelayIdEnum.REL_PK_S), true);
            mru.MeasureNoScaled(range, IntegrationTypeEnum.ExtendedIntegrationTime, out var raw);
            // LastIntegration is sampled right after each call because the next measurement
            // changes it. The extended request must record 0xC0 and the standard one 0x80.
            var extended = meter.LastIntegration;
            mru.MeasureScaled(range, IntegrationTypeEnum.StandardIntegrationTime, out var scaled);
            var standard = meter.LastIntegration;
            var supply = mru.CheckSupply();
            mru.ResetDiagnosticTimers();

            Assert.Equal(((byte)125, (byte)25), meter.Generator);
            Assert.True(meter.Relays[(byte)RelayIdEnum.REL_PK_S]);
            // The unscaled call must return the Raw slot of the range and the scaled call its
            // Scaled slot.
            Assert.Equal((1234f, 12.5f, (byte)0xC0, (byte)0x80), (raw, scaled, extended, standard));
            Assert.Equal(11.5, supply.SupplyVoltage, 3);
            Assert.Equal(SupplyVoltageStateEnum.CorrectSupply, supply.SupplyVoltageState);
            Assert.Equal(1, meter.DiagnosticResets);
            // This runs after the relay assertion, so the relay set earlier is known to be present
            // before it must be cleared.
            mru.UnSetAllRelay();
            Assert.Empty(meter.Relays);
        }

        [Fact]
        public void TheMru30CalibrationAndSerialNumberAreWrittenWithTheirCrc()
        {
            using var bench = new Bench<RangeMeter>(Meter("MRU-30 1.05"));
            var mru = bench.Join(new MRU30(), new MRU30SerialController());

            mru.WriteDeviceParameterIntoMemory(1.25, "COEFF_U_SE_6_B", DeviceParameterValueType.Single);
            var readBack = mru.ReadDeviceParameterFromMemory("COEFF_U_SE_6_B", DeviceParameterValueType.Single);
            mru.SetSerialNumber("CD5678");
            mru.UpdateCrc(out var crcs);

            var meter = bench.Meter;
            // The parameter is read at offset 52 as a float and returned as a double by
            // ReadDeviceParameterFromMemory. Since 1.25 is exact in binary, it compares equal both
            // ways.
            Assert.Equal((1.25f, 1.25), (meter.Single(52), readBack));
            Assert.Equal("CD5678", mru.GetSerialNumber());
            // The CRC covers offsets 0 to 0x1FD and lands as a word at 0x1FE.
            Assert.Equal(meter.MemoryCrc(0, 0x1FD), crcs.Single().Item2);
            Assert.Equal(crcs.Single().Item2, meter.Word(0x1FE));
        }

        /// <summary>
        /// The measurements the meter stored are read back page by page: flags (type in bits 8-14,
        /// AC noise in bit 0), nominal voltage, length, then the readings.
        /// </summary>
        [Fact]
        public void TheMru30ReadsTheMeasurementsKeptInItsMemory()
        {
            using var bench = new Bench<RangeMeter>(Meter("MRU-30 1.05"));
            var record = new MemoryStream();
            var writer = new BinaryWriter(record);
            // The first four bytes are the flags: the Re3p type with bit 0 set, which the
            // read-back shows as VoltAc true.
            writer.Write((uint)MemoryMeasureTypesEnum.Re3p | 1);
            // Nominal voltage 25, then a zero length byte.
            writer.Write(new byte[] { 25, 0 });
            // Eight readings. Re, Rh and Rs are expected from the third, fifth and sixth of them:
            // 12.34, 150 and 210.
            new[] { 1.5f, 0.002f, 12.34f, 0f, 150f, 210f, 0.5f, 0f }.ToList().ForEach(writer.Write);
            // Cell 4 holds only a placeholder byte. Cell 5 of bank 2 is the highest occupied cell,
            // which GetLastBusyCellForBank must return.
            bench.Meter.Records[(2, 4)] = new byte[1];
            bench.Meter.Records[(2, 5)] = record.ToArray();
            var mru = bench.Join(new MRU30(), new MRU30SerialController());

            var last = mru.GetLastBusyCellForBank(2);
            var stored = mru.ReadMeasureMemoryPage(2, last);

            Assert.Equal(5, last);
            Assert.Equal((MemoryMeasureTypesEnum.Re3p, true, (byte)25), (stored.MeasureType, stored.VoltAc, stored.NominalVoltage));
            Assert.Equal((12.34f, 150f, 210f), (stored.Re, stored.Rh, stored.Rs));
        }

        /// <summary>
        /// The MRU-1x line keeps its serial number elsewhere (0x84) and resets the meter's setup
        /// after a new number is written.
        /// </summary>
        [Fact]
        public void TheMru12KeepsItsSerialNumberApartAndResetsItsSetupAfterIt()
        {
            using var bench = new Bench<RangeMeter>(Meter("MRU-12 2.01"));
            var mru = bench.Join(new MRU12(), new MRU12SerialController());

            mru.SetSerialNumber("EF9012");

            // The number is kept word-swapped at 0x84, so "EF9012" becomes "FE0921", and discovery
            // must swap it back.
            Assert.Equal("FE0921", Encoding.ASCII.GetString(bench.Meter.Memory, 0x84, 6));
            Assert.Equal(1, bench.Meter.SetupResets);
            Assert.Equal("EF9012", mru.ObtainDeviceDiscoveryParameters().SerialNumber);
        }
    }
}
