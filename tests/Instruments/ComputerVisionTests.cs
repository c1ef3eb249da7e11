using System.Drawing;
using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized.DeepLearningComputerVision;
using Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson;
using Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson.Px;
using Telbetor.Enums;
using Telbetor.UI;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    [Collection("Instruments")]
    public class ComputerVisionTests
    {
        /// <summary>
        /// This logger keeps only the logged text and ignores colour and layout.
        /// </summary>
        private sealed class Journal : ILogger
        {
            public List<string> Lines { get; } = new List<string>();

            public void Log(string info, Color color, bool newLine, bool bold = false) => Lines.Add(info);
        }

        [Fact]
        public void TheJetsonReadsTheDisplayAndTheValidatorChecksItAgainstTheExpectedModel()
        {
            // The display "1.25" with the k symbol must read as 1250, which lies inside the
            // expected range of 1200 to 1300.
            var camera = new JetsonReaderStandIn { Display = "1.25", Symbols = new[] { "k", "ohm" } };
            using (var line = new Bench<JetsonReaderStandIn>(camera))
            {
                var jetson = line.Open<JetsonSerialController>(new UserInterfaceReader());
                var expected = new ExpectedUIModel<Symbols>
                {
                    Numeric = (1200m, 1300m),
                    Symbols = new[] { (Symbols.k, SymbolExpected.Present), (Symbols.ohm, SymbolExpected.Present), (Symbols.hold, SymbolExpected.Missing) }
                };

                // GetUIModel is passed as a delegate, so the validator does the reading itself.
                var seen = UIModelValidator<Symbols>.TestUIModel(new Journal(), jetson.GetUIModel, expected);

                Assert.True(seen.Result);
                Assert.Equal(1250m, seen.NumericResult);
                Assert.Equal(Symbols.k | Symbols.ohm, seen.UIModelResult.Symbols);

                camera.Symbols = new[] { "hold" };
                camera.Display = "err";
                Thread.Sleep(100);
                var failed = UIModelValidator<Symbols>.TestUIModel(new Journal(), jetson.GetUIModel, expected);
                Assert.False(failed.Result);
                // A symbol that is expected present but not shown fails as Missing, and one that
                // is expected missing but shown fails as Excessive.
                Assert.Equal(new[] { (Symbols.k, SymbolsFailed.Missing), (Symbols.ohm, SymbolsFailed.Missing), (Symbols.hold, SymbolsFailed.Excessive) }, failed.SymbolsFailed);
                Assert.Equal("err", failed.UIModelResult.Text);
                Assert.Throws<OperationCanceledException>(() => UIModelValidator<Symbols>.ValidateResult(new Journal(), jetson, "1.25", null, (Symbols.None, Symbols.None)));
            }
        }
    }
}
