using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized.VoltageTester;
using Telbetor.Devices.Specialized.VoltageTester.VoltageTester7715;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    [Collection("Instruments")]
    public class VoltageTesterTests
    {
        [Fact]
        public void VoltageTester7715StoresAStepRunsItAndReportsPassOrFail()
        {
            // A leakage of 1.2 mA lies between LoLimit 0 and HiLimit 2.5, so the first run passes.
            var hipot = new HipotTester7715 { LeakageMilliamps = 1.2 };
            using (var line = new Bench<HipotTester7715>(hipot))
            {
                var tester = line.Open<VoltageTesterSerialController>(new VoltageTesterDevice());

                tester.AddParameters(new MemoryParameters
                {
                    Voltage = 1.5, HiLimit = 2.5, LoLimit = 0, RampUp = 1, DwellUnit = DwellUnit.Second, DwellTime = 2,
                    RampDown = 0, Frequency = Frequency.Hz50, ArcDetect = true, ArcSense = 3, Connect = false
                });
                tester.ExecuteTest();
                Assert.Equal(StatusByteRegister.AllPass, tester.CheckProcessStatus().StatusByteRegisterValue);
                // Memory slot 1 holds the step as the meter stores it: mode, voltage to two
                // decimals, limits to three, then ramp, dwell, frequency and arc settings.
                Assert.Equal("ACW,1.50,2.500,0.000,1.0,Second,2.0,0.0,50,ON,3,OFF", string.Join(",", hipot.Memories[1]));

                // 3.1 mA is above the 2.5 mA HiLimit, so the second run fails.
                hipot.LeakageMilliamps = 3.1;
                tester.ExecuteTest();
                Assert.Equal(StatusByteRegister.Fail, tester.CheckProcessStatus().StatusByteRegisterValue);
            }
        }
    }
}
