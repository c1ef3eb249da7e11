using Telbetor.Devices.Communication;


namespace Telbetor.Devices.Specialized.LinearPowerSupply.Siglent
{
    /// <summary>
    /// Строитель кадров для контроллера USB VISA.
    /// </summary>
    /// <remarks>
    /// Используется как минимум в классе контроллера.
    /// </remarks>
    public class SiglentFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Получает разделитель для кадра. Формат разделителей и дробных цифр используемых в кадре.
        /// </summary>
        internal static SiglentDecimalFormatInfo Format
        {
            // Each access builds a new format object, so callers never share or change one
            // instance.
            get { return new SiglentDecimalFormatInfo(); }
        }
    }
}
