/*
 * First range code of each channel, equal to its block's minimum in RangesMinMax. The three-phase
 * lines take consecutive codes 0x50–0x53.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum Ranges
{
    U_CP_0 = 0x00,
    U_PP_0 = 0x20,
    U_3F_L1N_0 = 0x50,
    U_3F_L2N_0 = 0x51,
    U_3F_L3N_0 = 0x52,
    U_3F_NPE_0 = 0x53
}
