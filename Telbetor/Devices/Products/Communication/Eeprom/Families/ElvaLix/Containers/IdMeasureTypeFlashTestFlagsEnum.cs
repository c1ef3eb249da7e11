/*
 * NONE is 0 and the two options occupy bits 0 and 1, so both together give 3.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdMeasureTypeFlashTestFlagsEnum
{
    NONE = 0,
    INTERRUPT_MEASURE_ON_BREAKDOWN = 1,
    TIME_INFINITY = 2
}
