/*
 * Values count in declaration order, not by K number: K_12 is 7, K_18 is 12 and K_28 is 22.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;

public enum RelayId
{
    K_1 = 0x00,
    K_2,
    K_3,
    K_4,
    K_5,
    K_6,
    K_7,
    K_12,
    K_13,
    K_14,
    K_15,
    K_16,
    K_18,
    K_19,
    K_20,
    K_21,
    K_22,
    K_23,
    K_24,
    K_25,
    K_26,
    K_27,
    K_28
}
