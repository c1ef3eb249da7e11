/*
 * Measurement kinds numbered 0 to 11 with no gaps; Monitoring at 0 is also the type's default
 * value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum MeasureTypeEnum
{
    Monitoring   =  0,
    R_L_N        =  1,
    Rpe          =  2,
    Riso         =  3,
    Isub         =  4,
    Ipe          =  5,
    Idelta       =  6,
    It           =  7,
    S            =  8,
    HvTest       =  9,
    RcdSupply    = 10,
    RcdIec       = 11
}
