/*
 * States A to F take values 0 to 5, and CP_TIME_MEAS_FLAG is bit 7. ORing the flag onto CP_C gives
 * 0x82.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

// ReSharper disable once IdentifierTypo
public enum CpSimulatorOptions : byte
{
    CP_A = 0,
    CP_B = 1,
    CP_C = 2,
    CP_D = 3,
    CP_E = 4,
    CP_F = 5,

    CP_TIME_MEAS_FLAG = 0x80
}
