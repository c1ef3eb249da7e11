namespace Telbetor.Devices.Products.Major.MPI.MPI530;

/// <summary>
/// Input limits for linear approximation during calibration.
/// </summary>
public static class MPI530CalibrationConsts
{
    #region Диапазоны входных значений для операции линейной аппроксимации при калибровке приборов

    /// <summary>
    ///     Минимальное значение сопротивления петли "фаза-нуль"
    /// </summary>
    public static readonly decimal LoopLNMinimal = 0.01M;

    /// <summary>
    ///     Максимальное значение сопротивления петли "фаза-нуль"
    /// </summary>
    public static readonly decimal LoopLNMaximal = 3.00M;

    #endregion
}
