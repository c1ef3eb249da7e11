/*
 * Declares creating window coefficients of a given size, or applying them to input, optionally
 * normalized.
 */
namespace FftSharp
{
    public interface IWindow
    {
        double[] Create(int size, bool normalize = false);
        double[] Apply(double[] input, bool normalize = false);
        void ApplyInPlace(double[] input, bool normalize = false);
        string Name { get; }
        string Description { get; }
    }
}
