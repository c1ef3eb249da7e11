// ReSharper disable MemberCanBePrivate.Global

namespace Telbetor.Utilities.Numerics;

/// <param name="RSquared">The R² value.</param>
/// <param name="YIntercept">The value at which y is crossed.</param>
/// <param name="Slope">The slope of the data.</param>
/// <param name="StdDev">The std deviation of the data.</param>
public record RegressionResult(double RSquared, double YIntercept, double Slope, double StdDev)
{
    /// <summary>
    /// Predicts the y value for the given x input [y = a + bx].
    /// </summary>
    /// <returns>Computed y-value.</returns>
    public double Predict(double input)
    {
        // Evaluates the line fitted by LinearRegression at the given x.
        return (input * Slope) + YIntercept;
    }
}
