using System.Text;
using Stubs.Devices.MPI;
using Telbetor.Devices.Products.Communication.FS;
using Telbetor.Devices.Products.Major.MPI.MPI520;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary> The MPI-520, a meter of the FS protocol. </summary>
    [Collection("MPI")]
    public class FsMeterTests
    {
        /// <summary>
        /// The knob position is the meter's status, the battery (steered channel, then the raw
        /// reading through the battery slot 103) its measurement, the clock its setup.
        /// </summary>
        [Fact]
        public void TheMeterTellsItsKnobAndBatteryAndTakesTheClock()
        {
            var standIn = new FsMeter("MPI-520 1.05.012", 0x86) { Knob = (byte)KnobPositionsEnum.RCONT, BatteryBits = 500 };
            standIn.Slots[103] = new[] { 0.01f, 0.1f, 0 };
            using (var line = new Bench<FsMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI520());

                Assert.Equal(KnobPositionsEnum.RCONT, meter.GetKnobPosition().Position);
                Assert.Equal(5.1, meter.CheckSupply().SupplyVoltage, 5);
                meter.SetRtc(24, 12, 25, 18, 30);

                Assert.Equal(new DateTime(2025, 12, 24, 18, 30, 0), standIn.Clock);
            }
        }

        /// <summary>
        /// Coefficient slots are written and read back by index; the calibrated steps and the
        /// serial number go into files of the meter's SYSTEM directory.
        /// </summary>
        [Fact]
        public void CalibrationSlotsStepsAndSerialNumberAreStoredInTheMeter()
        {
            var standIn = new FsMeter("MPI-520 1.05.012", 0x86);
            using (var line = new Bench<FsMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI520());

                var index = meter.GetMemoryLocation("COEF_RE_U_50HZ_EXT_R2_C");
                meter.SaveCoeffcients(index, 1.5f, -0.25f, 3e-6f);
                meter.LoadCoeffcients(ref index, out var a, out var b, out var c);
                meter.WriteCalibratedSteps(3);
                meter.WriteCalibratedSteps(9);
                meter.SetSerialNumber("B54321");
                var all = meter.LoadAllCoefficients();

                Assert.Equal(new[] { 1.5f, -0.25f, 3e-6f }, new[] { a, b, c });
                Assert.Equal(new[] { 1.5f, -0.25f, 3e-6f }, standIn.Slots[0x1E]);
                Assert.Equal(new byte[] { 0x08, 0x02 }, standIn.Files["SYSTEM/CALSTEPS"]);
                Assert.Equal("B54321", Encoding.ASCII.GetString(standIn.Files["SYSTEM/SERIAL"]));
                Assert.Empty(all.ReportErrors);
                Assert.Equal(Enumerable.Range(0, 0x86), all.Coefficients.Select(x => (int)x.Index));
            }
        }
    }
}
