namespace Telbetor.Devices.Measurements;

/// <summary>
/// Интерфейс для проверки напряжения питание
/// </summary>
public interface ICheckSupply
{
    /// <summary>
    /// Возвращает результат проверки питания
    /// </summary>
    /// <returns> Результат проверки питания </returns>
    CheckSupplyResult CheckSupply();
}

/// <summary>
/// Состояние напряжения питания
/// </summary>
public enum SupplyVoltageStateEnum
{
    /// <summary> Напряжение слишком мало </summary>
    TooLowVoltage,

    /// <summary> Напряжение приемлимо, но скоро будет ограничение </summary>
    WarningVoltage,

    /// <summary> Напряжение слишком велико </summary>
    TooHighVoltage,

    /// <summary> Напряжение питания достаточно и можно выполнять измерения </summary>
    CorrectSupply,

    /// <summary> Напряжение питания некорректно </summary>
    IncorrectVoltageSupply, 
    
    /// <summary> Напряжение на объекте измерений некорректно для измерений </summary>
    IncorrectVoltageConditions
}
