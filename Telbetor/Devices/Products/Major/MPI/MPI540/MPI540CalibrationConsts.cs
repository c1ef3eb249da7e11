namespace Telbetor.Devices.Products.Major.MPI.MPI540
{
    /// <summary>
    /// Loop impedance range, in ohms, covered by the calibration: 0.01 to 3.00.
    /// </summary>
    public static class MPI540CalibrationConsts
    {
        /// <summary>
        /// Минимальное сопротивление контура, при котором было сделано калибровочное значение.
        /// </summary>
        public static readonly decimal LoopLNMinimal = (decimal)0.01;

        /// <summary>
        /// Максимальное сопротивление контура, при котором было сделано калибровочное значение.
        /// </summary>
        public static readonly decimal LoopLNMaximal = (decimal)3.00;
    }
}
