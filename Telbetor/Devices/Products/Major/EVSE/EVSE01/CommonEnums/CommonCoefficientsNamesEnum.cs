namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.CommonEnums
{
    /// <summary>
    /// Values step by more than one, so they look like offsets in the coefficient memory: serial
    /// number 0 to 3, hardware 4 to 5, software 6 to 7 and date from 8.
    /// </summary>
    public enum CommonCoefficientsNamesEnum
    {
        // Общие
        SERIAL_NUMBER = 0,
        /// <summary>
        /// Аппаратная ревизия
        /// </summary>
        HARDWARE_NUMBER = 4,
        /// <summary>
        /// Версия ПО
        /// </summary>
        SOFTWARE_VERSION = 6,
        /// <summary>
        /// Дата калибровки
        /// </summary>
        CALIBRATION_DATE = 8
    }
}
