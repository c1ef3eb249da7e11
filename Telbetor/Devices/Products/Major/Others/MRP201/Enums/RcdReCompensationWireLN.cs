/*
 * Compensation is 0, the default, and NoneCompensation is 2 * 0x10, which is 32.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201.Enums;
public enum RcdReCompensationWireLN
{
    NoneCompensation = 2 * 0x10,
    Compensation = 0b00
}
