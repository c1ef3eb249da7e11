using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces
{
    /// <summary>
    /// Интерфейс дата и время последующей калибровки
    /// </summary>
    public interface INextCalibrationDate
    {
        /// <summary>
        /// Коммит дата и время следующей калибровки
        /// </summary>
        /// <remarks>использовать UTC-время</remarks>
        /// <param name="nextCalibrationDate">дата и время</param>
        void SetNextCalibrationDateTime(DateTime nextCalibrationDate);

        /// <summary>
        /// Запрос даты и время следующей калибровки
        /// </summary>
        /// <remarks>использовать UTC-время</remarks>
        /// <returns>дата и время</returns>
        DateTime GetNextCalibrationDateTime();
    }
}
