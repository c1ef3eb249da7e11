using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;

public interface IFlashGenerator
{
    /// <summary>
    /// Setting high voltage flash generator
    /// </summary>
    /// <param name="voltage">Flash voltage</param>
    /// <param name="pwm">Generator bandwidth</param>
    void SetFlashHvGenerator(FlashVoltages voltage, FlashPwmValues pwm);
}
