/*
 * Implicitly numbered from 0, with two variants each for A to D. UNDEFINED is 10.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum CpStateOptions
{
    A1,
    A2,
    B1,
    B2,
    C1,
    C2,
    D1,
    D2,
    E,
    F,
    UNDEFINED
}
