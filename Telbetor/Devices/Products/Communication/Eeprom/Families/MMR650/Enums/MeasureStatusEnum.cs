namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Набор возможных состояний измерителя
/// </summary>
public enum MeasureStatusEnum : byte
{
    /// <summary>
    /// Конфигурация выполнена, готовность к выполнению команды
    /// </summary>
    FUNC_CONF_READY = 0xF0,

    /// <summary>
    /// Разомкнитель цепи тока (команда на выполнение измерения резистора при разомкнутых токовых проводах)
    /// </summary>
    FUNC_DISCONT_I = 0xF1,

    /// <summary>
    /// Разомкнитель цепи напряжения (команда на выполнение измерения индуктивности при разомкнутых проводах ИСН)
    /// </summary>
    FUNC_DISCONT_U = 0xF2,

    /// <summary>
    /// Конфигурация выполнена, прибор ожидает старта
    /// </summary>
    FUNC_AWAIT_START = 0xF3,

    /// <summary>
    /// Идет зарядка аккумулятора «изделия железобетонные конструкций»
    /// </summary>
    FUNC_CHARGING = 0xF4,

    /// <summary>
    /// Измерение не выполняется
    /// </summary>
    FUNC_NOT_STARTED = 0xF5,

    /// <summary>
    /// Измерение выполняется
    /// </summary>
    FUNC_STARTED = 0xF6,

    /// <summary>
    /// Идет остановка процесса измерения
    /// </summary>
    FUNC_STOPPING = 0xF7
}
