using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Utilities;

/// <summary>
/// Searches measurement series for windows of stable consecutive samples.
/// </summary>
public static class DataSeriesOperations
{
    /// <summary>
    ///     Find a data section where all data values are within a specified stability window.
    /// </summary>
    /// <param name="stableSamplesMinimumCount">Minimal specified stable data samples counter value.</param>
    /// <param name="stabilityWindowPct">Percentage stability window value.</param>
    /// <param name="measurementSeries">Measurement data as a list of doubles.</param>
    /// <param name="stableData">Returned list of data values within a stability window.</param>
    /// <param name="startFromEnd">
    ///     Start analysis from the end (true) or from the beginning (false) of the measurement
    ///     series.
    /// </param>
    /// <returns>True when stable data were found, false otherwise.</returns>
    public static bool HoldStableReadings(uint stableSamplesMinimumCount, double stabilityWindowPct,
        List<double> measurementSeries, out List<double> stableData, bool startFromEnd = true)
    {
        double maxValue = double.NaN;
        double minValue = double.NaN;
        stableData = new List<double>();
        // A series shorter than the window gives false with an empty stableData.
        if (stableSamplesMinimumCount > measurementSeries.Count) return false;
        var mean = double.NaN;
        // A window count of 0 makes this search stop at its first step, and it then returns true
        // with an empty list.
        double[] measurementSubSeries = new double[stableSamplesMinimumCount];
        if (startFromEnd)
            // start searching for data from the end of series
            for (var i = measurementSeries.Count;
                 i >= stableSamplesMinimumCount;
                 i--)
            {
                // get next subset of stableSamplesMinimumCount samples
                measurementSubSeries = measurementSeries.GetRange((int)(i - stableSamplesMinimumCount),
                    (int)stableSamplesMinimumCount).ToArray();
                // in case of negative samples get absolute values (for ex. Voc voltage measured in reversed polarity)
                if (measurementSubSeries[0] < 0)
                    measurementSubSeries = measurementSubSeries.Select(x => -x).ToArray();
                // calculate mean value
                mean = measurementSubSeries.Average();
                // The window is relative to the mean, for example a mean of 10 and 5% gives
                // 9.5..10.5. A mean of zero only passes when all samples are 0.
                maxValue = mean * (1 + stabilityWindowPct / 100);
                minValue = mean * (1 - stabilityWindowPct / 100);
                // all samples are within +- stabilityWindowPct percentage stability window
                if (measurementSubSeries.All(x => x <= maxValue && x >= minValue))
                {
                    // The stored samples are the possibly sign-flipped copy, so a
                    // reversed-polarity series comes back positive.
                    stableData = measurementSubSeries.ToList();
                    break;
                }
            }
        else
            // start searching for data from the first recorded sample
            for (var i = 0;
                 i <= measurementSeries.Count - stableSamplesMinimumCount;
                 i++)
            {
                // get next subset of stableSamplesMinimumCount samples
                measurementSubSeries = measurementSeries.GetRange(i, (int)stableSamplesMinimumCount).ToArray();
                // in case of negative samples get absolute values (for ex. Voc voltage measured in reversed polarity)
                if (measurementSubSeries[0] < 0)
                    measurementSubSeries = measurementSubSeries.Select(x => -x).ToArray();
                // calculate mean value
                mean = measurementSubSeries.Average();
                maxValue = mean * (1 + stabilityWindowPct / 100);
                minValue = mean * (1 - stabilityWindowPct / 100);
                // all samples are within +- stabilityWindowPct percentage stability window
                if (measurementSubSeries.All(x => x <= maxValue && x >= minValue))
                {
                    stableData = measurementSubSeries.ToList();
                    break;
                }
            }

        // This holds once a window has been stored, because a stored window always has exactly the
        // minimum count.
        return stableData.Count >= stableSamplesMinimumCount;
    }
}
