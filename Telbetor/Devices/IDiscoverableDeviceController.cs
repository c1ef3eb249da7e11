namespace Telbetor.Devices
{
    /// <summary>
    /// Implementation of this interface allows device to identify itself
    /// </summary>
    public interface IDiscoverableDeviceController
    {
        /// <summary>
        /// Obtains device's discovery parameters – such as serialNumber, versions of software and hardware
        /// </summary>
        /// <returns>Device parameters identifying the device</returns>
        DeviceDiscoveryResult ObtainDeviceDiscoveryParameters();

        /// <summary>
        /// Obtains device's discovery parameters – such as serialNumber, versions of software and hardware
        /// </summary>
        /// <returns>Device parameters identifying the device</returns>
        DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground();

        /// <summary>
        /// Obtains device's name
        /// </summary>
        /// <returns>Name of the device</returns>
        string ObtainDeviceName();
    }

} // namespace Telbetor.Devices
