using Telbetor.Devices.Containers.Emc;

namespace Telbetor.Devices.Interfaces.Emc;

/// <summary>
/// Комманды для EMC-излучений
/// </summary>
public interface IEmcOrders
{
    /// <summary>
    /// Возвращает список результатов измерения выбранных функций
    /// </summary>
    /// <returns> Список результатов измерений</returns>
    EmcMeasureResults GetMeasures();

    /// <summary>
    /// Возвращает список функций доступных по заданному типу устройства 
    /// </summary>
    /// <returns> Список функций </returns>
    List<string> GetFunctionTypes();

    /// <summary>
    /// Функция получения кода прибора для определения типа измерений и какой стенд используется для измерений
    /// </summary>
    /// <returns> Строка с код прибора</returns>
    string GetMeterIdentification();

    /// <summary>
    /// Метод устанавливает максимальное и минимальное пороговое значение для заданной функции
    /// </summary>
    /// <param name="indexOfFunction"> Индекс функции </param>
    /// <param name="limitDown"> Минимальное пороговое значение</param>
    /// <param name="limitUp"> Максимальное пороговое значение</param>
    void SetLimit(int indexOfFunction, double limitDown, double limitUp);

    /// <summary>
    /// Метод запускает измерение
    /// </summary>
    /// <param name="indexOfFunction"> Индекс функции</param>
    void StartMeasure(int indexOfFunction);

    /// <summary>
    /// Метод останавливает измерение
    /// </summary>
    void StopMeasure();

    /// <summary>
    /// Метод сбрасывает результаты измерений
    /// </summary>
    void ResetMeasureResults();
}
