using Stubs.Devices.Instruments;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.HelmholzDriver.STMHelmholzDriver;
using Telbetor.Devices.Specialized.KnobPositioner;
using Telbetor.Devices.Specialized.KnobPositioner.AUP1;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    /// <summary> Helmholtz coil driver relays and the knob positioner. </summary>
    [Collection("Instruments")]
    public class DriverTests
    {
        [Fact]
        public void StmHelmholtzDriverSwitchesARelayAndResetsThem()
        {
            var driver = new StmHelmholtzDriver();
            using (var line = new Bench<StmHelmholtzDriver>(driver))
            {
                var stm = line.Open<STMHelmholzDriverSerialController>(new Telbetor.Devices.Specialized.HelmholzDriver.HelmholzDriver());

                stm.SetRelay(3, true);
                Assert.True(driver.Relays[3]);

                stm.ResetAllRelays();
                Assert.DoesNotContain(true, driver.Relays);
            }
        }

        [Fact]
        public void Aup1TurnsTheKnobToAPositionWithinItsRangeAndRefusesOneOutside()
        {
            var positioner = new KnobPositionerAup1();
            using (var line = new Bench<KnobPositionerAup1>(positioner))
            {
                var aup1 = line.Open<AUP1SerialController>(new KnobPositionerDevice());
                // With 30 as the first argument, position 3 gives 90°, which is 3 × 30. Position 6
                // is refused.
                aup1.SetKnobRangeAndOffset(30, -2, 5);

                aup1.SwitchKnobPosition(3, "3", null);
                Assert.Equal(90f, positioner.Angle);

                // The refusal appears as AnswerIncorrectException, and the assertion after it
                // shows the knob did not move.
                Assert.Throws<AnswerIncorrectException>(() => aup1.SwitchKnobPosition(6, "6", null));
                Assert.Equal(90f, positioner.Angle);

                aup1.ResetAngle();
                Assert.Equal(0f, positioner.Angle);
            }
        }
    }
}
