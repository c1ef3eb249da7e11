/*
 * Fixes the generic IRM1 LoRa serial controller to its LoRa port communication and frame builder,
 * giving the LoRa product a concrete controller type.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Lora;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.IRM1.LoRa
{
    /// <summary>
    /// <para>CID_IRM1LoRaSerialController</para>
    /// </summary>
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceInitialization)]
    [ComponentDataStoragePlace("IRM1LoRaSerialController")]
    [ComponentDescription("CID_IRM1LoRaSerialController")]
    public class IRM1LoRaSerialController : Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Lora.IRM1LoRaSerialController<
        IRM1LoRaSerialPortCommunication<IRM1LoRaFrameBuilder>, IRM1LoRaFrameBuilder>
    {
        #region Ctor

        public IRM1LoRaSerialController()
        {
            // Runs after the base constructor, so this value replaces whatever the base may have
            // set.
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
        }
        #endregion      

    }
}
