namespace Telbetor.Devices.Products.Communication.Eeprom.Families;

/// <summary>
/// System ids of the products that name theirs through this enum; every MMR-6x0 variant reports
/// the MMR-650 id.
/// </summary>
public enum ProductIdEnum
{
    MMR_650 = 143,
    MPU1 = 144
}
