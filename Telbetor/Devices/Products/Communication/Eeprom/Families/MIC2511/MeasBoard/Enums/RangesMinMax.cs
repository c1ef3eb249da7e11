/*
 * Bounds and masks for Ranges values. Voltage ranges span 0 to 63 and current ranges 64 to 127,
 * and bit 5 marks the unfiltered current ranges (0x60 and up).
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;

internal enum RangesMinMax : int
{
    UMin = (int)Ranges.U_RCONT_0,
    UMax = 0b00111111,
    
    IMin = (int)Ranges.I_RISO_0,
    IMax = 0b01111111,

    /// <summary>
    /// ANDing 0x61 with this mask gives 0x41, which maps I_RISO_UNFLT_1 to I_RISO_1.
    /// </summary>
    ITypeMask = 0b01011111, // Маска типов тока
    ITypeUnfltFlag = 0b00100000, // Маска Unflt типа
}
