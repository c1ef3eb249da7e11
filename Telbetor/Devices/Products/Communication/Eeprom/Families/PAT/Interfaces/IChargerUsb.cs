using Telbetor.Devices.ElvaLix;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Интерфейс устройства Charger-USB
    /// </summary>
    public interface IChargerUsb : IMeterEvent, IDiscoverableDeviceController
    {
        /// <summary>
        /// Получить текущее состояние выходов устройства
        /// </summary>
        /// <returns>каждый бит отвечает за отдельный выход</returns>
        byte GetAccPwrLineStatus();

        /// <summary>
        /// Удаленно сигнализировать о том, что пришло время открыть указанный выход
        /// </summary>
        void CuBoardRemoteTrigger();

        /// <summary>
        /// Команда на открытие/закрытие выхода
        /// </summary>
        /// <param name="bLinesStatus">управляющая информация для выходов. Каждый бит - отдельный выход</param>
        void SetAccPwrLine(byte bLinesStatus);
    }
}
