using OxyPlot;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Specialized.Oscilloscope.SessionTest
{
    /// <summary>
    /// Builds the upper and lower limit lines of a mask from its reference points. Both lines keep
    /// the X values of the reference points; each Y is the highest (lowest) reference Y within the
    /// X offset around the point, moved by the Y offset and by PercentY of the reference span.
    /// </summary>
    public abstract class MaskingSeriesGeneratorBase
    {
        /// <summary>
        /// Число точек маски, соответствующее смещению по X (по шагу между первыми точками)
        /// </summary>
        protected int GetOffsetXInPoints(double offsetX, List<DataPoint> refpoints)
        {
            if (refpoints.Count < 2 || refpoints[1].X == refpoints[0].X)
                return 0;
            return (int)Math.Round(Math.Abs(offsetX / (refpoints[1].X - refpoints[0].X)));
        }

        protected void getUpperLimitSeries(double offsetY, double percentY, List<DataPoint> refpoints, int offsetXIndex, out List<DataPoint> upper)
        {
            double margin = offsetY + GetSpan(refpoints) * percentY / 100;
            upper = refpoints.Select((point, i) => new DataPoint(point.X, GetWindow(refpoints, i, offsetXIndex).Max(p => p.Y) + margin)).ToList();
        }

        protected void getLowerLimitSeries(double offsetY, double percentY, List<DataPoint> refpoints, int offsetXIndex, out List<DataPoint> lower)
        {
            double margin = offsetY + GetSpan(refpoints) * percentY / 100;
            lower = refpoints.Select((point, i) => new DataPoint(point.X, GetWindow(refpoints, i, offsetXIndex).Min(p => p.Y) - margin)).ToList();
        }

        /// <summary>
        /// Граница закрашиваемой области над верхней линией
        /// </summary>
        protected double GetUpperConstY2(List<DataPoint> refpoints, List<DataPoint> upper)
        {
            return upper.Count == 0 ? 0 : upper.Max(p => p.Y) + GetSpan(refpoints);
        }

        /// <summary>
        /// Граница закрашиваемой области под нижней линией
        /// </summary>
        protected double GetLowerConstY2(List<DataPoint> refpoints, List<DataPoint> lower)
        {
            return lower.Count == 0 ? 0 : lower.Min(p => p.Y) - GetSpan(refpoints);
        }

        private static double GetSpan(List<DataPoint> refpoints)
        {
            return refpoints.Count == 0 ? 0 : refpoints.Max(p => p.Y) - refpoints.Min(p => p.Y);
        }

        private static IEnumerable<DataPoint> GetWindow(List<DataPoint> refpoints, int index, int offsetXIndex)
        {
            int first = Math.Max(0, index - offsetXIndex);
            int last = Math.Min(refpoints.Count - 1, index + offsetXIndex);
            return refpoints.Skip(first).Take(last - first + 1);
        }
    }
}
