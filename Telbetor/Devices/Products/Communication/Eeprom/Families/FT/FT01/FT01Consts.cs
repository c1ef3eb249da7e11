/*
 * Lists the device name strings that belong to the FT meter family.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public static class FT01Consts
    {
        public static readonly string[] FTMeterDeviceNames = [
            "FT01", 
            "FT0x",
        ];
    }
}
