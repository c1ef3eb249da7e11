namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RcdReScaleCoeff : byte
{
    /// <summary>
    /// Bit 0x80, separate from the 0x40 wire bit and 0x20 compensation bit.
    /// </summary>
    ScaleCoeff = 0b10000000,
    NoneScaleCoef = 0b0,
    /// <summary>
    /// PE protection check (R4): no scale coefficient.
    /// </summary>
    RcdReR4 = NoneScaleCoef
}
