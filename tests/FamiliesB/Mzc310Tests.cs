/*
 * Tests the MZC-310S controller, and the MZC-320S, 330S and 340-PV line, against the Mzc310Meter
 * stub over serial. The tests cover identification with the firmware checksum, and loop, wind
 * speed, converter, voltmeter and thermometer measurements with the scope bytes they send. They
 * also cover error code handling, counter and calibration writes with their CRC, and which meters
 * each controller accepts.
 */
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;
using Telbetor.Devices.Products.Major.MZC.MZC310S.Enums;
using Telbetor.Devices.Products.Major.MZC.MZC310S.MZC310S;
using Telbetor.Devices.Products.Major.MZC.MZC310S.MZC320S;
using Telbetor.Devices.Products.Major.MZC.MZC310S.MZC330S;
using Telbetor.Devices.Products.Major.MZC.MZC310S.MZC340PV;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Mzc310Tests
    {
        private static Bench<Mzc310Meter> Mzc310S(out MZC310S mzc)
        {
            // The second argument is the firmware checksum the stub reports, and Sum() must show
            // it as the hex text "BEEF".
            var bench = new Bench<Mzc310Meter>(new Mzc310Meter("MZC-310S 1.03", 0xBEEF, true));
            mzc = bench.Join(new MZC310S(), new MZC310SSerialController());
            return bench;
        }

        [Fact]
        public void TheMzc310sIsIdentifiedWithItsFirmwareChecksum()
        {
            using var bench = Mzc310S(out var mzc);
            // The serial is an int at 0xF0 and is reported as its decimal digits, "310042".
            bench.Meter.Put(0xF0, bench.Meter.Bytes(310042));

            var test = mzc.TestOpenedController();
            var found = mzc.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("MZC-310S", "310042", "1.03", "BEEF"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion, mzc.Sum()));
        }

        [Fact]
        public void TheMzc310sMeasuresLoopWindSpeedConverterAndVoltmeter()
        {
            using var bench = Mzc310S(out var mzc);
            var meter = bench.Meter;
            // Nine loop values: Uac1 is expected from the first, VL2 from the eighth and U_B from
            // the last.
            meter.Loop = new[] { 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 24.5f };
            meter.Times = new[] { 1500, -20 };
            meter.WindSpeed = new[] { 2.5f, 50f };
            meter.Samples = 7;
            meter.Converter[0x13] = 0x0ABC;
            meter.Voltmeter[0x43] = 0.125f;

            mzc.Measurement4C(out var loop, out var loopError);
            mzc.MeasurementV(out var wind, out _);
            mzc.ChannelMeasurement(ADType.External, 3, out var converterError, out var converter);
            mzc.MeasureVoltometer(VoltometerChannel.Shunt, false, out var shunt);
            mzc.RewriteCoefficients();

            // Only the loop and wind speed calls leave a scope byte, 0x82 then 0x83. The converter
            // and voltmeter calls add none, or the list would be longer.
            Assert.Equal(new byte[] { 0x82, 0x83 }, meter.Scopes);
            Assert.Equal((1.0, 8.0, 1500, -20, 24.5, (ushort)0), (loop.Uac1, loop.VL2, loop.Time1, loop.Time2, loop.U_B, loopError));
            Assert.Equal((2.5, 50.0, (ushort)7), (wind.U, wind.F, wind.S));
            // The converter value comes from stub slot 0x13 for external channel 3, and the
            // voltmeter value from slot 0x43 for the shunt. A zero converter error is expected.
            Assert.Equal(((ushort)0x0ABC, (ushort)0, 0.125), (converter, converterError, shunt));
            Assert.Equal(1, meter.CoefficientsStored);
            Assert.True(mzc.MeasureOffsetUbUdc());
        }

        /// <summary>
        /// Error codes 0 and 9 of a loop measurement both mean no error.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(9, 0)]
        [InlineData(1, 1)]
        public void TheLoopMeasurementReportsOnlyRealErrors(ushort error, ushort reported)
        {
            using var bench = Mzc310S(out var mzc);
            // The controller filters the error the stub answers with. Whatever the code, the 2C
            // measurement must send scope 0x01 exactly once.
            bench.Meter.Error = error;

            mzc.Realizer.Measurement2C(out _, true, out var errorCode);

            Assert.Equal((reported, (byte)0x01), (errorCode, bench.Meter.Scopes.Single()));
        }

        [Fact]
        public void TheWindSpeedMeasurementReportsItsError()
        {
            using var bench = Mzc310S(out var mzc);
            bench.Meter.Samples = 7;
            bench.Meter.Error = 5;

            // The wind measurement returns the stub's error 5 as a byte and still fills in the
            // sample count, 7.
            mzc.MeasurementV(out var wind, out var errorCode);

            Assert.Equal(((ushort)7, (byte)5), (wind.S, errorCode));
        }

        /// <summary>
        /// The two-wire thermometer gives converter bits, worked out into degrees (a thermistor at its
        /// 25 degree resistance here); the four-wire one gives degrees.
        /// </summary>
        [Theory]
        [InlineData(MeasurementType.Cable2, 805049.4f, 0xAA, 25.0)]
        [InlineData(MeasurementType.Cable4, 21.5f, 0x56, 21.5)]
        public void TheThermometersGiveDegrees(MeasurementType cable, float sent, byte scope, double degrees)
        {
            using var bench = Mzc310S(out var mzc);
            // For the two-wire cable this is a raw converter value that the controller works out
            // to 25.0 degrees. For four-wire it is already in degrees and comes back as 21.5.
            bench.Meter.Temperature = sent;

            mzc.Realizer.MeasurementTemperature(cable, true, out var temperature, out _);

            // The result is rounded to one decimal because the two-wire conversion lands near 25,
            // not exactly on it.
            Assert.Equal((degrees, scope), (Math.Round(temperature.Temperature, 1), bench.Meter.Scopes.Single()));
        }

        [Fact]
        public void TheMzc310sCountersAndCalibrationAreWrittenWithTheirCrc()
        {
            using var bench = Mzc310S(out var mzc);

            mzc.WriteDeviceParameterIntoMemory(0.98, "Rzw", DeviceParameterValueType.Single);
            mzc.WriteCounterC2(120);
            mzc.WriteCounterC2Mirror(120);
            mzc.UpdateCrc(out var crcs);

            var meter = bench.Meter;
            // The parameter lands as a float at 120, the counter reads back as 120, and its mirror
            // is a word at 258.
            Assert.Equal((0.98f, (ushort)120, (ushort)120), (meter.Single(120), mzc.ReadCounterC2(), meter.Word(258)));
            // The CRC covers 16 to 0xFD and sits at 0xFE, so the counter mirror at 258 lies
            // outside the checksummed block.
            Assert.Equal((meter.MemoryCrc(16, 0xFD), meter.MemoryCrc(16, 0xFD)), (meter.Word(0xFE), crcs.Single().Item2));
        }

        /// <summary>
        /// The MZC-320S line takes a meter that names it (or its alias), the common MZC-3XX
        /// firmware, or a meter whose type word was never written.
        /// </summary>
        [Theory]
        [InlineData("MZC-320S", "MZC-330S 1.00", 0x0003, false)]
        [InlineData("MZC-320S", "MZC-3XX 1.00", 0x0003, true)]
        [InlineData("MZC-320S", "EUCLIDES 1.0", 0x0000, true)]
        [InlineData("MZC-330S", "MZC-320 1.00", 0x0003, true)]
        [InlineData("MZC-340-PV", "MZC-340P 1.00", 0x0003, true)]
        public void TheMzc320sLineTakesOnlyItsOwnMeters(string model, string name, ushort meterType, bool accepted)
        {
            using var bench = new Bench<Mzc310Meter>(new Mzc310Meter(name, 0x1A0B, false));
            bench.Meter.Put(0xF0, System.Text.Encoding.ASCII.GetBytes("AR0001"));
            // This is the meter type word. When it is 0, the word at 0xFE is also 0, which is the
            // never-written case of the EUCLIDES row; otherwise 0xFE holds 0x5A5A.
            bench.Meter.Put(0xFC, bench.Meter.Bytes(meterType));
            bench.Meter.Put(0xFE, bench.Meter.Bytes(meterType == 0 ? (ushort)0 : (ushort)0x5A5A));
            IControllerTestability mzc = model switch
            {
                "MZC-320S" => bench.Join(new MZC320S(), new MZC320SSerialController()),
                "MZC-330S" => bench.Join(new MZC330S(), new MZC330SSerialController()),
                _ => bench.Join(new MZC340PV(), new MZC340PVSerialController())
            };

            var test = mzc.TestOpenedController();

            Assert.Equal(accepted, test.TestResult);
            // An accepted meter's message must end with its serial, ", AR0001", read as stored. A
            // refused meter's message lacks it, or there is no message.
            Assert.Equal(accepted, test.TestMessage?.EndsWith(", AR0001") == true);
        }
    }
}
