/*
 * Reads and writes configuration bytes by page, writes whole memory pages, and applies either a
 * default byte array or the meter configuration.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805;

public interface IConfigurationOperations
{
    byte[] ReadConfiguration(ushort page, ushort numberOfBytesToRead);

    void WriteConfiguration(ushort page, ushort address, byte data);

    void MeterConfiguration();

    void SetDefaultConfiguration(byte[] defaultSettings);

    void MemoryWritePage(ushort MemoryPageAddress, byte[] MemoryPageValue);
}
