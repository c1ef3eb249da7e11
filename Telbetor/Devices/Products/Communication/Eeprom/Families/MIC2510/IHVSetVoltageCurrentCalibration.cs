namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510
{
    /// <summary>
    /// Калибровка измерительной лаборатории
    /// 
    /// Контролируемые параметры —  напряжение в диапазонах HV и LV
    /// </summary>
    public interface IHVSetVoltageCurrentCalibration
    {
        /// <summary>
        /// Задание значения Rизм при калибровке HV
        /// </summary>
        /// <param name="HV_Voltage">Значение тока задаваемое в 0.01 мА</param>
        void HVSetCurrentCalibration(ushort HV_Voltage);

        /// <summary>
        /// Задание значения напряжения при калибровке HV
        /// </summary>
        /// <param name="HV_Voltage">Значение напряжения задаваемое в 0.1 В</param>
        void HVSetVoltageCalibration(ushort HV_Voltage);
    }
}
