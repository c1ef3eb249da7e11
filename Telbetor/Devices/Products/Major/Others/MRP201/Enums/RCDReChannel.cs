namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RCDReChannel : byte
{
    /// <summary>
    /// Uses the low bits 0 to 4, clear of the 0x20, 0x40 and 0x80 flags.
    /// </summary>
    RCD_RE_5000 = 0b0000,
    RCD_RE_1660 = 0b0001,
    RCD_RE_500 = 0b0010,
    RCD_RE_166 = 0b0011,
    RCD_RE_100 = 0b0100,
    /// <summary>
    /// PE protection check channel, after the Re ranges.
    /// </summary>
    ReSrotect = 0b0101
}
