/*
 * DAC kinds 0 to 2. General purpose is 0 and therefore the default.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdDacTypeEnum
{
    DAC_GENERAL_PURPOSE = 0,
    DAC_I = 1,
    DAC_U = 2
}
