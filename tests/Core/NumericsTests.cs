/*
 * Checks the least-squares line fit against hand-worked numbers, and the search for a window of
 * stable readings in a series.
 */
using Telbetor.Utilities;
using Telbetor.Utilities.Numerics;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class NumericsTests
    {
        [Fact]
        public void LinearRegressionFitsTheLineAndPredicts()
        {
            // Worked: the means are 2.5 and 3.75, and Sxy 3.5 over Sxx 5 gives slope 0.7 and
            // intercept 2. Residuals -0.7, 0.6, 0.9 and -0.8 leave SSE 2.3 of a total of 4.75, so
            // R² is 2.45/4.75 = 196/380. StdDev is the sample deviation of y, sqrt(4.75/3), and
            // Predict(10) = 0.7·10 + 2 = 9.
            var fit = Numerics.LinearRegression(new[] { 1d, 2, 3, 4 }, new[] { 2d, 4, 5, 4 });
            Assert.Equal(0.7, fit.Slope, 12);
            Assert.Equal(2.0, fit.YIntercept, 12);
            Assert.Equal(196.0 / 380, fit.RSquared, 12);
            Assert.Equal(Math.Sqrt(4.75 / 3), fit.StdDev, 12);
            Assert.Equal(9.0, fit.Predict(10), 12);
            // Arrays of different lengths must throw exactly Exception.
            Assert.Throws<Exception>(() => Numerics.LinearRegression(new[] { 1d }, new[] { 1d, 2 }));
        }

        [Theory]
        [InlineData(true, new[] { 10.1, 9.9, 10 })]
        [InlineData(false, new[] { 10, 10.1, 9.9 })]
        public void StableReadingsAreTheFirstWindowWithinThePercentage(bool fromEnd, double[] stable)
        {
            var series = new List<double> { 1, 5, 10, 10.1, 9.9, 10, 3 };
            // A window of 3 within 2 %: searching from the start, 1,5,10 and 5,10,10.1 fail before
            // 10,10.1,9.9 passes; searching from the end, 9.9,10,3 fails before 10.1,9.9,10
            // passes.
            Assert.True(DataSeriesOperations.HoldStableReadings(3, 2, series, out var found, fromEnd));
            Assert.Equal(stable, found);
        }

        [Fact]
        public void ReversedPolarityReadingsComeBackPositiveAndShortSeriesHaveNone()
        {
            // Negative readings, as from reversed leads, come back with their sign flipped.
            Assert.True(DataSeriesOperations.HoldStableReadings(2, 1, new List<double> { -20, -20.1 }, out var found));
            Assert.Equal(new[] { 20, 20.1 }, found);
            // Fewer readings than the window gives false; a series whose neighbours never fit
            // within 1 % gives false and an empty result.
            Assert.False(DataSeriesOperations.HoldStableReadings(3, 1, new List<double> { 1, 1 }, out found));
            Assert.False(DataSeriesOperations.HoldStableReadings(2, 1, new List<double> { 1, 2, 3 }, out found));
            Assert.Empty(found);
        }
    }
}
