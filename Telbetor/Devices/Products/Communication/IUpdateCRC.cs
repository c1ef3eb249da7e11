using Telbetor.Devices.Eeprom;

namespace Telbetor.Devices.Products.Communication;

/// <summary>
/// Recomputes the checksums of the meter's memory areas and writes them back.
/// </summary>
public interface IUpdateCRC
{
    /// <param name="listCrc">Each checksum description with the value written.</param>
    void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc);
}
