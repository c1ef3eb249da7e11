namespace Telbetor.Devices.Products.Major.Others.MRP201
{
    /// <summary>
    /// A consts class calibration of MRP201.
    /// </summary>
    public static class MRP201CalibrationConsts
    {
        #region Constants

        /// <summary>
        /// Max characters for write obtained values.
        /// </summary>
        public const int MaxCharacters = 50;

        /// <summary>
        /// Measured loop LN refistance minimal value.
        /// </summary>
        public static readonly decimal LoopLNMinimal = 0.00m;

        /// <summary>
        /// Measured loop LN refistance maximal value.
        /// </summary>
        public static readonly decimal LoopLNMaximal = 3.00m;
        #endregion
    }
}
