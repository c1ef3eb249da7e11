using System;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511
{
    /// <summary>
    /// Интерфейс управления калибровками стенда для MIC2511
    /// </summary>
    public interface ICalibrationDate : INextCalibrationDate
    {
        /// <summary>
        /// Устанавливает время предыдущей калибровки устройства
        /// </summary>
        /// <param name="lastCalibrationDate"></param>
        void SetLastCalibrationDateTime(DateTime lastCalibrationDate);
        
        /// <summary>
        /// Запрашивает время предыдущей калибровки устройства
        /// </summary>
        DateTime GetLastCalibrationDateTime();
        
        /// <summary>
        /// Запрашивает время калибровок прибора
        /// </summary>
        /// <returns>Контейнер, содержащий таймстампы для трёх видов калибровок</returns>
        CalibrationDateContainer GetCalibrationTime();
    }
}
