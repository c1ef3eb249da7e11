/*
 * Four empty marker attributes for the device information, general, P2P and LoRaWAN categories.
 * Since none declares AttributeUsage, each takes the default usage rules.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Attributes
{
    public class LoRaDeviceInformationAttribute : Attribute
    {
        public LoRaDeviceInformationAttribute() { }
    }

    public class LoRaGeneralCommandAttribute : Attribute
    {
        public LoRaGeneralCommandAttribute() { }
    }

    public class LoRaP2PCommandAttribute : Attribute
    {
        public LoRaP2PCommandAttribute() { }
    }

    public class LoRaWanCommandAttribute : Attribute
    {
        public LoRaWanCommandAttribute() { }
    }
}
