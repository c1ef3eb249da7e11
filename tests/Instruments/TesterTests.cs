/*
 * Drives a TesterPx controller over a Bench line to a TesterPxStandIn board. It sets the buzzer
 * port and reads it back, checks that an input port is refused, reads a preset channel and clears
 * all outputs.
 */
using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized.Testers.TesterPx;
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    [Collection("Instruments")]
    public class TesterTests
    {
        [Fact]
        public void TesterPxDrivesAnOutputReadsItBackRefusesAnInputAndMeasuresAChannel()
        {
            var board = new TesterPxStandIn();
            // Channel 2 is preset to 4.5, so the scaled reading is 4.5 and the bit reading 4500.
            board.Channels[2] = 4.5f;
            using (var line = new Bench<TesterPxStandIn>(board))
            {
                var tester = line.Open<TesterPxTesterSerialController<TesterPxTesterSerialCommunication<TesterPxTesterFrameBuilder>, TesterPxTesterFrameBuilder>>(new TesterPxDevice());
                var buzzer = new TesterPxResultParametersPort(Ports.Buzzer);

                tester.SetState(buzzer, true);
                // The board keys its ports by a pair; the buzzer ends up at (0xff, 22).
                Assert.True(board.Ports[(0xff, 22)]);
                Assert.True(tester.GetState(buzzer));

                // The refusal reaches the test wrapped, with an ArgumentOutOfRangeException as its
                // inner exception.
                var refused = Assert.ThrowsAny<Exception>(() => tester.SetState(new TesterPxResultParametersPort(Ports.Closed_Det), true));
                Assert.IsType<ArgumentOutOfRangeException>(refused.InnerException);

                Assert.Equal(4.5f, tester.GetVoltageScale(2));
                Assert.Equal(4500f, tester.GetVoltageBit(2));

                // ClearAll switches the buzzer off again.
                tester.ClearAll();
                Assert.False(tester.GetState(buzzer));
            }
        }
    }
}
