namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510
{
    /// <summary>
    /// Измерение абстрактного напряжения
    /// 
    /// Контролируемые параметры —  напряжение в диапазонах HV и LV
    /// </summary>
    public interface IVoltageNoScaleMeasure
    {
        /// <summary>
        /// The returned value is a raw voltage with no scaling applied to it.
        /// </summary>
        void VoltageNoScaleMeasure(byte channel, out float Value);
    }
}
