/*
 * Generator kinds 0 to 3, with NONE as the zero default.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdGeneratorTypeEnum
{
    GENERATOR_NONE = 0,
    GENERATOR_RX = 1,
    GENERATOR_RCONT = 2,
    GENERATOR_RISO = 3
}
