namespace Telbetor.Devices.Interfaces;

/// <summary>
/// Интерфейс позволяющий устройству хранить внутренние параметры устройства 
/// </summary>
public interface IMemoryDeviceParameter
{
    /// <summary>
    /// Записать заданную внутреннюю калибровку в память прибора
    /// </summary>
    /// <param name="parameterValue"> Значение параметра </param>
    /// <param name="parameterName"> Имя параметра </param>
    /// <param name="parameterValueType"> Тип параметра </param>
    void WriteDeviceParameterIntoMemory(double parameterValue, string parameterName,
        DeviceParameterValueType parameterValueType);

    /// <summary>
    /// Считать внутреннюю калибровку по заданному адресу памяти
    /// </summary>
    /// <param name="parameterName"> Имя параметра </param>
    /// <param name="parameterValueType"> Тип параметра </param>
    /// <returns> Значение параметра </returns>
    double ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType);
    
    /// <summary>
    /// Получить адрес ячейки памяти по заданному имени параметра калибровки из памяти
    /// </summary>
    /// <param name="parameterName"> Имя параметра калибровки </param>
    /// <returns> Адрес памяти </returns>
    ushort GetMemoryLocation(string parameterName);

    /// <summary>
    /// Читает из прибора данные типа float
    /// </summary>
    /// <param name="memoryAddress"> Адрес памяти для чтения </param>
    /// <returns> Значение типа float </returns>
    float ReadSingle(ushort memoryAddress);

    /// <summary>
    /// Записывает заданное значение типа ushort по заданному адресу памяти
    /// </summary>
    /// <param name="memoryAddress"> Адрес памяти </param>
    /// <param name="memoryValue"> Значение </param>
    void WriteUInt16(ushort memoryAddress, ushort memoryValue);

    /// <summary>
    /// Записывает значение типа byte по заданному адресу памяти
    /// </summary>
    /// <param name="memoryAddress"> Адрес памяти </param>
    /// <param name="memoryValue"> Значение </param>
    void WriteByte(ushort memoryAddress, byte memoryValue);

    /// <summary>
    /// Считывает значение типа byte по заданному адресу памяти
    /// </summary>
    /// <param name="memoryAddress"> Адрес памяти </param>
    /// <returns> Значение типа byte </returns>
    byte ReadByte(ushort memoryAddress);

    /// <summary>
    /// Метод возвращает список имен коэффициентов из конфига для конкретного прибора
    /// </summary>
    /// <returns>Список имен коэффициентов из конфига для конкретного прибора </returns>
    List<string> GetAllCoefficientsNames();
}
