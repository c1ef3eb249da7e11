/*
 * Read outcome byte: 1 means valid and 2 means failed. The default 0 has no member.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdMemoryReadResultEnum : byte
{
    MEMORY_READ_VALID = 1,
    MEMORY_READ_FAILED = 2
}
