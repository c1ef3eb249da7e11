namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RcdReWireLN : byte
{
    PhaseL = 0,
    /// <summary>
    /// 0b1000000 is 0x40; PhaseL leaves it clear.
    /// </summary>
    PhaseN = 0b1000000,
    /// <summary>
    /// PE protection check: the wire bit stays clear.
    /// </summary>
    NOT_RCD_LINE_WIRE = PhaseL
}
