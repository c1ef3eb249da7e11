namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Управление промкроконтроллером через кросс-плату
    /// </summary>
    public interface ICrossControl
    {
        /// <summary>
        /// Установить состояние реле
        /// </summary>
        /// <param name="relayId">Идентификатор реле (тип зависит от измерительного прибора)</param>
        /// <param name="state">Состояние размыкания</param>
        void SetRelay(object relayId, bool state);

        /// <summary>
        /// Сбросить все установки (реле и генераторы)
        /// </summary>
        void ClearAll();

        /// <summary>
        /// Получить состояние реле
        /// </summary>
        /// <param name="relayId">Идентификатор реле</param>
        /// <returns>Состояние реле</returns>
        bool CheckRelay(object relayId);

        /// <summary>
        /// Установить состояние (логические сигналы)
        /// </summary>
        /// <param name="stateId">Идентификатор состояния</param>
        /// <param name="state">Состояние</param>
        void SetState(object stateId, bool state);

        /// <summary>
        /// Проверить состояние логического сигнала
        /// </summary>
        /// <param name="stateId">Идентификатор логического сигнала</param>
        /// <returns>Состояние</returns>
        bool CheckState(object stateId);
    }
}
