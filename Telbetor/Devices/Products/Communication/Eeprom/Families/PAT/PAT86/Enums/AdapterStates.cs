namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums
{
    /// <summary>
    /// Перечисление возможных состояний кнопки
    /// </summary>
    public enum AdapterStates
    {
        /// <summary>
        /// Кнопка не нажата и адаптер отсутвует
        /// </summary>
        KEY_NO_ADAPTER = 0,
        /// <summary>
        /// Кнопка не нажата и адаптер присутствует
        /// </summary>
        KEY_NO = 1,
        /// <summary>
        /// Нажата кнопка START
        /// </summary>
        KEY_START = 2,
        /// <summary>
        /// Нажата кнопка ENTER
        /// </summary>
        KEY_ENTER = 3,
        /// <summary>
        /// Нажата кнопка STOP
        /// </summary>
        KEY_STOP = 4,
        /// <summary>
        /// Состояние неопределено
        /// </summary>
        KEY_UNDEFINED = 0xFF
    }
}
