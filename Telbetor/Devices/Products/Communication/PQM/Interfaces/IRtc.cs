using System;

namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Interface of set datetime PQM
    /// </summary>
    public interface IRtc
    {
        /// <summary>
        /// Установить дату и время прибора
        /// </summary>
        /// <param name="dateTime">Новое дата и время</param>
        void SetDateTimeRtc(DateTime dateTime);
    }
}
