using OxyPlot;
using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized.Oscilloscope;
using Telbetor.Devices.Specialized.Oscilloscope.Rigol.DS1054Z;
using Telbetor.Devices.Specialized.Oscilloscope.Rigol.DS1074B;
using Telbetor.Devices.Specialized.Oscilloscope.SessionTest;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    [Collection("Instruments")]
    public class OscilloscopeTests
    {
        /// <summary>
        /// X steps 0.5 per point and a full period spans 20 points, so the 40 default points cover
        /// two periods of the given amplitude.
        /// </summary>
        private static List<DataPoint> Sine(double amplitude, int points = 40) =>
            Enumerable.Range(0, points).Select(i => new DataPoint(i * 0.5, amplitude * Math.Sin(i * Math.PI / 10))).ToList();

        [Fact]
        public void RigolDs1054zReadsTheWaveformOfAChannelInVolts()
        {
            var trace = new[] { 0.0, 2.5, 5.0, -2.5, -5.0 };
            var scope = ScpiModels.RigolDs1054z(channel => channel == 2 ? trace : new double[0]);
            scope.Settings["CHANNEL2:SCALE"] = "5.000000e-01";
            var rigol = Bench.OnVisa<RigolDS1054VisaController>(new OscilloscopeDevice(), scope.Respond);
            var vertical = 0.5;
            var horizontal = 0.002;
            var trigger = 0.1;
            rigol.SetWaveFormSettings(ref vertical, ref horizontal, ref trigger, Channels.channel2);
            scope.Settings["DATA:SOURCE"] = "CH2";

            var waveform = rigol.GetWaveForm(Channels.channel2);

            Assert.Equal(trace.Length, waveform.Count);
            Assert.Equal(trace, waveform.AmplitudePeriod.Select(v => Math.Round(v, 3)));
            // The frequency follows from the horizontal setting: 1 / (10 × 0.002) = 50, compared
            // to six decimals.
            Assert.Equal(1 / (10 * 0.002), waveform.Frequency, 6);
        }

        [Fact]
        public void RigolDs1054zTriggersItsEdgeOnTheChannelAsked()
        {
            var scope = ScpiModels.RigolDs1054z(channel => new double[0]);
            var rigol = Bench.OnVisa<RigolDS1054VisaController>(new OscilloscopeDevice(), scope.Respond);
            var trigger = 0.5;

            rigol.SetTriggerValue(ref trigger, Channels.channel3);

            Assert.Equal("CHAN3", scope.Setting("TRIGGER:EDGE:SOURCE"));
            Assert.Equal("EDGE", scope.Setting("TRIGGER:MODE"));
        }

        [Fact]
        public void RigolDs1074bReadsEveryPointOfTheChannelAsked()
        {
            var trace = new[] { 0.0, 2.5, 5.0, -2.5, -5.0 };
            var other = new[] { 1.0, -1.0 };
            var scope = ScpiModels.RigolDs1054z(channel => channel == 2 ? trace : other);
            var rigol = Bench.OnVisa<RigolDS1074VisaController>(new OscilloscopeDevice(), scope.Respond);
            var vertical = 0.5;
            var horizontal = 0.002;
            var trigger = 0.1;
            rigol.SetWaveFormSettings(ref vertical, ref horizontal, ref trigger, Channels.channel2);

            var waveform = rigol.GetWaveForm(Channels.channel2);
            var first = rigol.GetWaveForm(Channels.channel1);

            Assert.Equal(trace, waveform.AmplitudePeriod.Select(v => Math.Round(v, 3)));
            Assert.Equal(other, first.AmplitudePeriod.Select(v => Math.Round(v, 3)));
        }

        [Fact]
        public void TheMaskPassesASeriesInsideAndFailsOneOutside()
        {
            var reference = Sine(1);
            // The mask is built around the unit sine with offsets of 0.5 on X and 0.05 on Y, plus
            // 5 percent in Y.
            new MaskingSeriesGenerator().GetMask(offsetX: 0.5, offsetY: 0.05, percentY: 5, reference, out var mask);
            var comparator = new MaskComparator();

            // A sine 5 percent larger stays inside the mask and reports no points out.
            var inside = comparator.ValidSeries(mask, Sine(1.05));
            var spike = Sine(1);
            // Point 12 raised to 1.6, well above the unit sine, is the only point outside and is
            // returned as the failing point.
            spike[12] = new DataPoint(spike[12].X, 1.6);
            var outside = comparator.ValidSeries(mask, spike);

            Assert.Equal(MaskComparator.MaskingResult.Pass, inside.Item1);
            Assert.Empty(inside.Item2);
            Assert.Equal(MaskComparator.MaskingResult.Fail, outside.Item1);
            Assert.Equal(new[] { spike[12] }, outside.Item2);
        }

        [Fact]
        public void TheMaskRefusesTooFewPointsAndASeriesThatDoesNotSpanIt()
        {
            var comparator = new MaskComparator();
            new MaskingSeriesGenerator().GetMask(0, 0.1, 5, Sine(1), out var mask);
            // A three-point sine gives a mask too small to compare, which the comparator reports
            // as BrokenMask.
            new MaskingSeriesGenerator().GetMask(0, 0.1, 5, Sine(1, 3), out var tiny);

            Assert.Equal(MaskComparator.MaskingResult.BrokenMask, comparator.ValidSeries(tiny, Sine(1)).Item1);
            // Dropping the first two points leaves a series that no longer spans the mask, which
            // the comparator reports as MaskMisaligned.
            Assert.Equal(MaskComparator.MaskingResult.MaskMisaligned, comparator.ValidSeries(mask, Sine(1).Skip(2).ToList()).Item1);
        }
    }
}
