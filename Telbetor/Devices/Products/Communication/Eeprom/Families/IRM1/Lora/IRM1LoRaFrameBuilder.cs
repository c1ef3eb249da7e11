using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Lora
{
    /// <summary>
    /// Klasa odpowiedzialna za tworzenie ramek wykorzystywanych do komunikacji z urządzeniami za pomocą localIP (sieć LoRa).
    /// </summary>
    public class IRM1LoRaFrameBuilder : LoRaFrameBuilder
    {
    }
}
