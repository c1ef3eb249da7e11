/*
 * Shares values 0 to 3 with IdGeneratorTypeEnum and adds RAMP at 4, which has no counterpart
 * there.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdGeneratorTypeEventEnum
{
    GENERATOR_NONE = 0,
    GENERATOR_RX = 1,
    GENERATOR_RCONT = 2,
    GENERATOR_RISO = 3,
    GENERATOR_RAMP = 4
}
