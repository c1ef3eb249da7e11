using Stubs.Devices.FamiliesB;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Major.TDR.TDR43X;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Tdr43xTests
    {
        private const byte MeasBoard = 7;

        private static Bench<IbMeter> Tdr430(out TDR43X tdr)
        {
            var meter = new IbMeter();
            // The test expects this identification string to give the name TDR430, serial TD0042,
            // software 1.02 and hardware 2507.
            meter.Boards[MeasBoard] = new IbMeter.Board { Identification = "TD00421020TDR430 2507 ", CalibrationDays = (42, 40) };
            var bench = new Bench<IbMeter>(meter);
            var product = new TDR43X { Controller = new TDR43XSerialController() };
            // The product's Realizer is the controller that is joined and returned as tdr.
            tdr = bench.Join(product, product.Realizer);
            return bench;
        }

        [Fact]
        public void TheTdr430IsIdentifiedAndItsControllerTested()
        {
            using var bench = Tdr430(out var tdr);

            var test = tdr.TestOpenedController();
            var found = tdr.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("TDR430", "TD0042", "1.02", "2507"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion, found.HardwareVersion));
        }

        [Fact]
        public void TheTdr430TakesItsSettingsAndMeasuresTheEcho()
        {
            using var bench = Tdr430(out var tdr);
            var board = bench.Meter.Boards[MeasBoard];
            // The echo samples must come back unchanged from MakeGo(3) as one series.
            board.Echo = new short[] { 12, -300, 7 };
            // A value stored under the U_RMS id must be what GetDoubleValue returns once
            // GetMeasurements has run.
            board.Put((ushort)IdValueEnum.ID_VALUE_FLOAT_U_RMS, 4.5f);
            var meas = tdr.Realizer.MeasBoard;

            meas.SetNewPhase(90);
            meas.SetPulseAmp(2.5f);
            meas.MakeMeasure();
            var echo = meas.MakeGo(3).Single();
            tdr.GetMeasurements();

            Assert.Equal(new object[] { (short)12, (short)-300, (short)7 }, echo);
            Assert.Equal(4.5, tdr.GetDoubleValue(IdValueEnum.ID_VALUE_FLOAT_U_RMS));
            // Each recorded order is a command character, an id byte, and a float at offset 2.
            // Phase 90, pulse amplitude 2.5 and the measure call must appear in this order as ids
            // 1, 16 and 4.
            Assert.Equal(new[] { "C 1 90", "C 16 2.5", "C 4 0" }, board.Orders.Select(o => $"{(char)o[0]} {o[1]} {BitConverter.ToSingle(o, 2)}"));
        }

        [Fact]
        public void TheTdr430KeepsItsCalibrationDatesAndSerialNumber()
        {
            using var bench = Tdr430(out var tdr);

            tdr.SetLastCalibrationDateTime(new DateTime(2024, 3, 7));
            tdr.SetNextCalibrationDateTime(new DateTime(2025, 3, 7));
            tdr.SetSerialNumber("TD4242");

            var dates = tdr.GetCalibrationTime();
            Assert.Equal((new DateTime(2024, 3, 7), new DateTime(2025, 3, 7)), (dates.LastCalibration, dates.NextCalibration));
            Assert.Equal("TD4242", tdr.GetSerialNumber());
            // The serial number must also reach the board's memory as 6 ASCII bytes at 0xE4.
            Assert.Equal("TD4242", System.Text.Encoding.ASCII.GetString(bench.Meter.Boards[MeasBoard].Memory, 0xE4, 6));
        }

        /// <summary>
        /// An echo time becomes the one-way cable length at the velocity of propagation (per cent
        /// of light speed); negative times and velocities outside 0..100 % are refused.
        /// </summary>
        [Theory]
        [InlineData(100.0, 66.0, 9.89)]
        [InlineData(0.0, 100.0, 0.0)]
        [InlineData(-1.0, 66.0, double.NaN)]
        [InlineData(100.0, 0.0, double.NaN)]
        [InlineData(100.0, 100.5, double.NaN)]
        public void AnEchoTimeGivesTheCableLength(double nanoseconds, double velocity, double metres)
        {
            // Only the calculation is exercised, so no bench or line is joined.
            var board = new TDR43X { Controller = new TDR43XSerialController() }.Realizer.MeasBoard;

            if (double.IsNaN(metres))
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => board.CalculateDistanceFromNs(nanoseconds, velocity));
            }
            else
            {
                // For 100 ns at 66 %, 299792458 m/s × 100 ns × 0.66 / 2 ≈ 9.893 m. The exact match
                // with 9.89 means the result must be rounded to two decimals.
                Assert.Equal(metres, board.CalculateDistanceFromNs(nanoseconds, velocity));
            }
        }
    }
}
