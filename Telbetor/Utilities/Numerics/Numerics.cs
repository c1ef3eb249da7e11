using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Utilities.Numerics;

public static class Numerics
{
    /// <summary>
    /// Computes the linear regression on a dataset.
    /// </summary>
    /// <param name="xVals">The x values of the data.</param>
    /// <param name="yVals">The y values of the data.</param>
    /// <returns><see cref="RegressionResult"/></returns>
    public static RegressionResult LinearRegression(IEnumerable<double> xVals, IEnumerable<double> yVals)
    {
        // Both sequences are turned into arrays, so each is enumerated once.
        return LinearRegression(xVals.ToArray(), yVals.ToArray());
    }
    /// <summary>
    /// Computes the linear regression on a dataset.
    /// </summary>
    /// <param name="xVals">The x values of the data.</param>
    /// <param name="yVals">The y values of the data.</param>
    /// <returns><see cref="RegressionResult"/></returns>
    public static RegressionResult LinearRegression(double[] xVals, double[] yVals)
    {
        // Empty input passes this check, but a count of zero then gives NaN values.
        if (xVals.Length != yVals.Length)
        {
            throw new Exception("Input values should be with the same length.");
        }
        double sumOfX = 0;
        double sumOfY = 0;
        double sumOfXSq = 0;
        double sumOfYSq = 0;
        double ssX = 0;
        var sumCodeviates = 0d;

        for (int ctr = 0; ctr < xVals.Length; ctr++)
        {
            double x = xVals[ctr];
            double y = yVals[ctr];
            sumCodeviates += x * y;
            sumOfX += x;
            sumOfY += y;
            sumOfXSq += x * x;
            sumOfYSq += y * y;
        }

        int count = xVals.Length;
        // ssX is n times the variance of x. If all x are equal it is 0, and the slope and
        // intercept become infinite or NaN.
        ssX = sumOfXSq - ((sumOfX * sumOfX) / count);
        double sumOfSqY = sumOfYSq - ((sumOfY * sumOfY) / count);
        double RNumerator = (count * sumCodeviates) - (sumOfX * sumOfY);
        double RDenom = ((count * sumOfXSq) - (sumOfX * sumOfX)) * ((count * sumOfYSq) - (sumOfY * sumOfY));
        var sCo = sumCodeviates - (sumOfX * sumOfY / count);

        var ymean = sumOfY / count;
        var xmean = sumOfX / count;

        // This is Pearson's r and not yet r squared; its sign is lost on the next line.
        var R = RNumerator / Math.Sqrt(RDenom);

        var RSquared = R * R;
        var YIntercept = ymean - (sCo / ssX) * xmean;
        var Slope = sCo / ssX;
        // The sample standard deviation of y, with n-1 in the denominator, not the residual error
        // of the fit; a single point gives a division by zero.
        var StdDev = Math.Sqrt(sumOfSqY / (count - 1));

        return new RegressionResult(RSquared, YIntercept, Slope, StdDev);
    }
}
