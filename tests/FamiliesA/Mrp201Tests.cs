/*
 * Tests the MRP201 RCD tester controller against its stub. One test covers the self-test,
 * calibration mode and a pre-voltage measurement; the other reads the service counters without
 * resetting them.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices.Products.Major.Others.MRP201;
using Telbetor.Devices.Products.Major.Others.MRP201.Enums;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class Mrp201Tests
    {
        [Fact]
        public void TheRcdTesterIsIdentifiedAndMeasuresThePreVoltage()
        {
            using var bench = new Bench<Mrp201Meter>(new Mrp201Meter());
            var mrp = bench.Join(new MRP201(), new MRP201SerialController());

            var test = mrp.TestOpenedController();
            mrp.Realizer.MeasurePreVoltage(PreVoltageChannel.PRE_AC_500_U_LPE, out var rms, out var average);

            Assert.True(test.TestResult, test.TestMessage);
            Assert.True(mrp.CheckCalibrationMode());
            // RMS and average are checked as the two separate outputs, 229.5 and 22.95, as the
            // stub supplies them.
            Assert.Equal((229.5f, 22.95f), (rms, average));
        }

        [Fact]
        public void TheServiceCountersAreReadAsTheTesterKeepsThem()
        {
            using var bench = new Bench<Mrp201Meter>(new Mrp201Meter());
            var mrp = bench.Join(new MRP201(), new MRP201SerialController());

            // false means the counters are read without a reset, so they come back as the stub
            // holds them.
            mrp.Realizer.CountersReadReset(false, out var powerUps, out var rcdTests, out var maxStack, out var sourceErrors);

            // The maximum stack value 0x1C0 is 448.
            Assert.Equal((312, 5, 0x1C0, 2), (powerUps, rcdTests, maxStack, sourceErrors));
        }
    }
}
