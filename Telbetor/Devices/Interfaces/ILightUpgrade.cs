namespace Telbetor.Devices.Interfaces;

/// <summary>
/// Интерфейс для обновления
/// </summary>
public interface ILightUpgrade : IDiscoverableDeviceController, IControllerTestability
{
    /// <summary>
    /// Возвращает имя файла прошивки к которому должен обратиться пользователь по заданному типу устройства
    /// </summary>
    /// <param name="deviceTypes"> Тип устройства </param>
    /// <returns> Имя файла прошивки </returns>
    string GetFirmwareFileName(string deviceTypes);
    
    /// <summary>
    /// Входит в режим перезагрузки Bootloader
    /// </summary>
    void EnterUpgradeMode();

    /// <summary>
    /// Откатывает прошивку к предыдущей версии, если она была до этого
    /// </summary>
    void RevertToPreviousFirmware();

    /// <summary>
    /// Отправляет обновленное информационное сообщение с заданным номером страницы и пакетом прошивки
    /// </summary>
    /// <param name="pageNumber"> Номер страницы </param>
    /// <param name="packet"> Пакет байтов </param>
    void SendUpgradePacket(ushort pageNumber, byte[] packet);

    /// <summary>
    /// Перезагружает прибор для обновления данных после обновления прошивки 
    /// </summary>
    void ReloadFirmwareAfterUpgrade();

    /// <summary>
    /// Проверяет связь после обновления прошивки
    /// </summary>
    /// <returns> true, если связь установилась, иначе - false </returns>
    bool CheckCommunicationAfterUpgrade();

    /// <summary>
    /// Метод возвращает время ожидания ответа после перезагрузки прибора
    /// </summary>
    /// <returns> Время в секундах </returns>
    int GetTimeToResponseAfterRestartInSeconds();

    /// <summary>
    /// Метод возвращает время ожидания перезагрузки клиентской части после обновления прошивки прибора
    /// </summary>
    /// <returns> Время в секундах </returns>
    int GetTimeToWaitOnRestartAfterUpdateInSeconds();

    /// <summary>
    /// Возвращает Длину пакета для обновления
    /// </summary>
    /// <returns> Длина пакета </returns>
    ushort GetUpgradePacketLength();
    
    /// <summary>
    /// Returns the prepared upgrade data and passes out a frame length for the caller to split the
    /// data with.
    /// </summary>
    byte[] UpgradeFilePreparation(byte[] fileByte, out int frameLength);
}
