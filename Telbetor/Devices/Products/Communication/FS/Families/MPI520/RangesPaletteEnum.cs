/*
 * Names MPI520 range palettes numbered 0 to 8 in order, with RANGE_PALETTE_UNDEF pinned to 0xff
 * (255), which still fits a byte.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum RangesPaletteEnum
{
    RANGE_PALETTE_RE,
    RANGE_PALETTE_U_LN_PRE,
    RANGE_PALETTE_U_LPE_PRE,
    RANGE_PALETTE_U_ISO,
    RANGE_PALETTE_I,
    RANGE_PALETTE_I_CLAMPS,
    RANGE_PALETTE_U_Z,
    RANGE_PALETTE_U_RCD,
    RANGE_PALETTE_NONE,
    RANGE_PALETTE_UNDEF = 0xff
}
