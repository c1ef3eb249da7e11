/*
 * Byte result codes 0 to 6, where 0 is OK and each nonzero value names one error.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511ChargerUsbBoard.Enums;

public enum SmartBatteryErrorCodes : byte
{
    OK                       = 0x00, 
    BUSY                     = 0x01, 
    RESERVED_CMD             = 0x02, 
    UNSUPPORTED_CMD          = 0x03, 
    ACCESS_DENIED            = 0x04, 
    OVER_UNDERFLOW           = 0x05, 
    BAD_SIZE                 = 0x06 
}
