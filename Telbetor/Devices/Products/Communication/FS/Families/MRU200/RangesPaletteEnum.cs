/*
 * Names the range palettes as integers; RANGE_PALETTE_PRE_MEASURE_I has the same value 2 as
 * RANGE_PALETTE_HARD_CLAMPS, so a stored 2 stands for both names.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public enum RangesPaletteEnum : int
    {
        RANGE_PALETTE_U = 0,
        RANGE_PALETTE_I = 1,
        RANGE_PALETTE_HARD_CLAMPS = 2,
        RANGE_PALETTE_TECH_HARD_CLAMPS = 3,
        RANGE_PALETTE_FLEX_CLAMPS = 4,
        RANGE_PALETTE_PRE_MEASURE_U = 5,
        RANGE_PALETTE_PRE_MEASURE_I = 2,
        RANGE_PALETTE_IMPACT_U = 6,
        RANGE_PALETTE_RESISTIVITY_U_S_ES = 7,
        RANGE_PALETTE_NONE = 8,
        RANGE_PALETTE_UNDEF = 255
    }
}
