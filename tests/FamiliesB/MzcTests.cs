/*
 * Covers the MZC-20E controller against the RangeMeter stub, and the MZC-305 and MZC-306
 * controllers against the Mzc305Meter stub. The tests cover identification, scaled and supply
 * measurements, the diagnostic reset, relay masks, and pre-voltage, one- and two-phase voltage and
 * loop readings. They also cover refusal on a failed status, and calibration and serial writes
 * with their CRC.
 */
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E.Enums;
using Telbetor.Devices.Products.Major.MZC.MZC20E;
using Telbetor.Devices.Products.Major.MZC.MZC305.MZC305;
using Telbetor.Devices.Products.Major.MZC.MZC305.MZC306;
using Xunit;
using static Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305.MZC305Parameters;

namespace Telbetor.Tests.FamiliesB
{
    public class MzcTests
    {
        [Fact]
        public void TheMzc20eIsIdentifiedMeasuresAndKeepsItsCalibrationCrc()
        {
            using var bench = new Bench<RangeMeter>(new RangeMeter("MZC-20E 2.10".PadRight(15, '\0'), false));
            var meter = bench.Meter;
            // The MZC-20E serial is kept as plain text at 0x64 and reported as written, without
            // the word swap the MRU-30 uses.
            meter.Put(0x64, System.Text.Encoding.ASCII.GetBytes("ZE0042"));
            meter.Raw[(byte)RangeEnum.RANGE_BATT] = 500f;
            meter.Scaled[(byte)RangeEnum.RANGE_U_RMS] = 230.5f;
            // The floats at 0 and 4 fit the supply expected below: battery raw 500 × 0.01 + 0 =
            // 5.0.
            meter.Put(0, meter.Bytes(0.01f));
            meter.Put(4, meter.Bytes(0f));
            var mzc = bench.Join(new MZC20E(), new MZC20ESerialController());

            var test = mzc.TestOpenedController();
            var found = mzc.ObtainDeviceDiscoveryParameters();
            var voltage = mzc.MeasureScaled(RangeEnum.RANGE_U_RMS);
            var supply = mzc.CheckSupply();
            mzc.ResetDiagnosticTimers();
            mzc.WriteDeviceParameterIntoMemory(1.01, "Z_MUL", DeviceParameterValueType.Single);
            mzc.UpdateCrc(out var crcs);

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("MZC-20E", "ZE0042", "2.10"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
            Assert.Equal(230.5f, voltage);
            Assert.Equal((5.0, SupplyVoltageStateEnum.CorrectSupply), (Math.Round(supply.SupplyVoltage, 3), supply.SupplyVoltageState));
            Assert.Equal(1, meter.DiagnosticResets);
            Assert.Equal(1.01f, meter.Single(40));
            // The CRC covers 0 to 0x7D and sits as a word at 0x7E, past the float that holds Z_MUL
            // at 40.
            Assert.Equal((meter.MemoryCrc(0, 0x7D), meter.MemoryCrc(0, 0x7D)), (meter.Word(0x7E), crcs.Single().Item2));
        }

        [Fact]
        public void TheMzc305SwitchesItsRelaysAndMeasuresLoopAndVoltages()
        {
            using var bench = new Bench<Mzc305Meter>(new Mzc305Meter("MZC-305 1.07".PadRight(16, '\0')));
            var meter = bench.Meter;
            // Readings are keyed by a pair of bytes, and the four distinct values show that each
            // measurement call reached its own entry.
            meter.Readings[(0x75, (byte)PreVoltageMeasureChannel.H1_LPE_ULNPE_EXT)] = 40000;
            meter.Readings[(0x8A, (byte)VoltageMeasure_1pChannel.UNPE)] = -1500;
            meter.Readings[(0xA9, (byte)VoltageMeasure_2pChannel.ULPE)] = 230000;
            meter.Readings[(0xA1, 0)] = 345;
            var mzc = bench.Join(new MZC305(), new MZC305SerialController());

            // Setting RPE_LPE and then clearing K5 must leave exactly K2 and K4 set in the stub's
            // relay byte.
            mzc.SetRelays(RelayMask.RPE_LPE, true);
            mzc.SetRelays(RelayMask.K5, false);
            var sensor = mzc.MeasurePreVoltage(PreVoltageMeasureChannel.H1_LPE_ULNPE_EXT);
            var onePhase = mzc.MeasureVoltage_1p(VoltageMeasure_1pChannel.UNPE);
            var twoPhase = mzc.MeasureVoltage_2p(VoltageMeasure_2pChannel.ULPE);
            var loop = mzc.Meas_Z_UP();

            // The controller test runs after the relay and measurement calls, and the meter must
            // still be accepted.
            Assert.True(mzc.TestOpenedController().TestResult);
            Assert.Equal((byte)(RelayMask.K2 | RelayMask.K4), meter.Relays);
            Assert.Equal((40000, -1500, 230000, 345), (sensor, onePhase, twoPhase, loop));
        }

        /// <summary>
        /// A measurement the meter reports with a non-zero status is refused, not taken as a value.
        /// </summary>
        [Fact]
        public void AnMzc305MeasurementWithAFailedStatusIsRefused()
        {
            // A non-zero status is set on the stub. The reading 345 is present but must not come
            // back as a value.
            using var bench = new Bench<Mzc305Meter>(new Mzc305Meter("MZC-306 1.07".PadRight(16, '\0')) { Status = 2 });
            bench.Meter.Readings[(0xA1, 0)] = 345;
            var mzc = bench.Join(new MZC306(), new MZC306SerialController());

            Assert.Throws<AnswerIncorrectException>(() => mzc.Meas_Z_UP());
        }

        [Fact]
        public void TheMzc305CalibrationAndSerialNumberAreWrittenWithTheirCrc()
        {
            using var bench = new Bench<Mzc305Meter>(new Mzc305Meter("MZC-305 1.07".PadRight(16, '\0')));
            var mzc = bench.Join(new MZC305(), new MZC305SerialController());

            mzc.WriteDeviceParameterIntoMemory(2.5, "EE_B_RPE_LPE_200", DeviceParameterValueType.Single);
            mzc.SetSerialNumber("PC1001");
            mzc.UpdateCrc(out var crcs);

            var meter = bench.Meter;
            // The double 2.5 is stored as a float at 0x2BC, the serial as plain ASCII at 0xF0, and
            // the CRC over 0 to 0x6FD as a word at 0x6FE.
            Assert.Equal(2.5f, meter.Single(0x2BC));
            Assert.Equal("PC1001", System.Text.Encoding.ASCII.GetString(meter.Memory, 0xF0, 6));
            Assert.Equal((meter.MemoryCrc(0, 0x6FD), meter.MemoryCrc(0, 0x6FD)), (meter.Word(0x6FE), crcs.Single().Item2));
        }
    }
}
