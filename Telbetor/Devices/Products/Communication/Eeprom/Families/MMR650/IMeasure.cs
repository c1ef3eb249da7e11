using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// ID методов для измерения сопротивлений и напряжений коннекторов
/// </summary>
public interface IMeasure
{
    /// <summary>
    /// Команда "Произвести измерения напряжения (без генерации тока)"
    /// </summary>
    /// <param name="resultVoltageValue">Полученное значение</param>
    /// <param name="resultCurrentValue">Полученное значение</param>
    /// <param name="viewWarnings">View класса, реализующего метод ViewWarningAndStatus задачей которого
    /// является проверка наличия предупреждений и состояния системы</param>
    void MeasureVoltage(out float resultVoltageValue, out float resultCurrentValue,
        IViewWarningsAndState viewWarnings);
    
    /// <summary>
    /// Команда "Произвести измерения сопротивления"
    /// </summary>
    /// <param name="resultForwardValue">Результат прямого замера</param>
    /// <param name="resultReverseValue">Результат обратного замера</param>
    /// <param name="viewWarnings">View класса, реализующего метод ViewWarningAndStatus задачей которого
    /// является проверка наличия предупреждений и состояния системы</param>
    void MeasureResistance(out float resultForwardValue, out float resultReverseValue,
        IViewWarningsAndState viewWarnings);
    
    /// <summary>
    /// Общий метод для установки физ.параметров, запуска измерения и округления результата
    /// </summary>
    /// <param name="measureType">Тип измерения</param>
    /// <param name="measureDirection">Направление</param>
    /// <param name="resultValue">Результат измерений</param>
    /// <param name="viewWarnings">View класса, реализующего метод ViewWarningAndStatus задачей которого
    /// является проверка наличия предупреждений и состояния системы</param>
    void Measure(MeasurmentTypeEnum measureType, MeasureDirectionEnum measureDirection, out float resultValue,
        IViewWarningsAndState viewWarnings);
    
    /// <summary>
    /// Команда "Прервать измерение" (используется для измерения напряжения)
    /// </summary>
    void StopMeasure();
    /// <summary>
    /// Команда "Произвести измерения напряжения"
    /// </summary>
    /// <param name="resultVoltageValue">Результат замера напряжения</param>
    /// <param name="viewWarnings">View класса, реализующего метод ViewWarningAndStatus задачей которого
    /// является проверка наличия предупреждений и состояния системы</param>
    void MeasureVoltage(out float resultVoltageValue, IViewWarningsAndState viewWarnings);
    
    /// <summary>
    /// Команда "Произвести измереиния температуры"
    /// </summary>
    /// <param name="resultRightConnectorTemperature">"Выходное значения температуры правого коннектора"</param>
    /// <param name="resultLeftConnectorTemperature">"Выходное значения температуры левого коннектора"</param>
    /// <param name="viewWarnings">View класса, реализующего метод ViewWarningAndStatus задачей которого
    /// является проверка наличия предупреждений и состояния системы</param>
    void MeasureConnectorTemperature(out float resultRightConnectorTemperature, out float resultLeftConnectorTemperature,
        IViewWarningsAndState viewWarnings);
}
