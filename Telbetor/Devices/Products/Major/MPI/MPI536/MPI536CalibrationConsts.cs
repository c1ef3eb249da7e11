/*
 * Holds the lowest and highest LN loop limits as decimal constants.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI536
{
    public static class MPI536CalibrationConsts
    {
        public const decimal LoopLNMinimal = 0.01m;
        public const decimal LoopLNMaximal = 3.00m;
    }
}
