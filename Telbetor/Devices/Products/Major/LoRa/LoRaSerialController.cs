/*
 * Concrete LoRa controller that binds the generic serial controller to the LoRa port communication
 * and frame builder types.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.LoRa;

/// <summary>
/// Базовый класс для контроллера LoRa и его производной
/// </summary>
[ComponentDataStoragePlace(nameof(LoRaSerialController))]
[ComponentDescription("CID_LoRaSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Short)]
public class LoRaSerialController : LoRaSerialController<LoRaSerialPortCommunication<LoRaFrameBuilder>, LoRaFrameBuilder>
{
    public LoRaSerialController()
        : base()
    {
        // Runs after the base constructor, so it replaces whatever visible-settings type the base
        // chose.
        ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
    }
}
