using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Состояние измерительного устройства.
    /// </summary>
    public enum MeterStateEnum : int
    {
        /// <summary>
        /// Не определен.
        /// </summary>
        NotDefined,
        /// <summary>
        /// The values are implicit, from 0 (NotDefined) to 7 (Error).
        /// </summary>
        WaitForMeasure,
        WaitForKey,
        WaitForTuronOnPrcd,
        Measure,
        Memory,
        Calibration,
        Error,
    }
}
