/*
 * Integration modes with byte values 0, 1 and 2; NoneIntegration is 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;

public enum IntegrationTypeEnum : byte
{
  NoneIntegration = 0,
  StandardIntegrationTime,
  ExtendedIntegrationTime,
}
