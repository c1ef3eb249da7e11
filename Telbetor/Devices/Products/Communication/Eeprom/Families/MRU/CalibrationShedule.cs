/*
 * Two abstract bases that each carry a byte Index, which any caller can read but only derived
 * classes can set.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU
{
    public abstract class CalibrationRangeDecoder
    {
        #region Svoistva

        // отдаёт индекс для таблицы коррекция диапазонов
        public byte Index { get; protected set; }

        #endregion
    }

    public abstract class CalibrationRelayDecoder
    {
        #region Svoistva

        public byte Index { get; protected set; }

        #endregion
    }
}
