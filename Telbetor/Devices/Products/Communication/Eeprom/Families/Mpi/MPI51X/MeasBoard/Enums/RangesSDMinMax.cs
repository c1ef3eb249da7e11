/*
 * These bands match the MPI506 RangesSDMinMax value for value, and the MPI51X Ranges enum repeats
 * their Min values as literals.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;

internal enum RangesSDMinMax
{
    SD0Min = 0x00, SD0Max = 0x3F,
    SD1Min = 0x40, SD1Max = 0x7F,
    SD2Min = 0x80, SD2Max = 0xBF,
    SD1IntMin = 0xC0, SD1IntMax = 0xE0,
    SD2IntMin = 0xE1, SD2IntMax = 0xFF
}
