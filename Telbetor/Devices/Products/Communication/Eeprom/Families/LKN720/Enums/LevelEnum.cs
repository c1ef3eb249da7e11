/*
 * Byte levels from 0 to 4, passed to the two current measurement entry calls below.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.Enums;

public enum LevelEnum : byte
{
    LEVEL_0 = 0,
    LEVEL_1 = 1,
    LEVEL_2 = 2,
    LEVEL_3 = 3,
    LEVEL_4 = 4
}
