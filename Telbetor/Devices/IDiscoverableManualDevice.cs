namespace Telbetor.Devices
{
    /// <summary>
    /// Used for manual devices. They expose their parameters through this call rather than through
    /// the controller discovery calls.
    /// </summary>
    public interface IDiscoverableManualDevice
    {
        /// <summary>
        /// Obtains device's discovery parameters – such as serialNumber, versions of software and hardware
        /// </summary>
        /// <returns>Device parameters identifying the device</returns>
        DeviceDiscoveryResult ObtainDeviceParameters();
    }
}
