using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2500
{
    /// <summary>
    /// Генератор фреймов для текущего подсемейства.
    /// </summary>
    /// <seealso cref="EepromDeviceFrameBuilder" />
    public class MIC2500FrameBuilder : EepromDeviceFrameBuilder
    {
    }
}
