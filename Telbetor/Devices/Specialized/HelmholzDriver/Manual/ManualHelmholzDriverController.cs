using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.HelmholzDriver.Manual
{
    /// <summary>
    /// Контроллер драйвера Хельмгольца, осуществляющий взаимодействие с ним вручную, при помощи сообщений пользователю.
    /// </summary>
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualManualHelmholzDriverController")]
    [DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.Always)]
    public class ManualHelmholzDriverController : ManualDeviceController<ManualSimpleControllerSettings>, IHelmholzDriverFunctionality, ISecureDevice
    {
        /// <summary>
        /// Asks the operator to switch the relay by hand. Nothing is sent to any hardware.
        /// </summary>
        public void SetRelay(int relayNumber, bool state)
        {
            ShowInfo(string.Format(Resources.M_SetRelay, relayNumber, state ? Resources.M_RelayStateOn : Resources.M_RelayStateOff));
        }

        public void ResetAllRelays()
        {
            ShowInfo(Resources.M_ReleaseAllRelays);
        }

        /// <summary>
        /// Применить текущие значения настроек контролллера
        /// </summary>
        /// <returns>Успешно ли применены настройки контроллера</returns>
        public override bool ApplySettings()
        {
            // There are no settings to apply, so this always succeeds.
            return true;
        }

        /// <summary>
        /// Securing the device means prompting the operator to release all relays.
        /// </summary>
        public void SecureDevice()
        {
            ResetAllRelays();
        }
    }
}
