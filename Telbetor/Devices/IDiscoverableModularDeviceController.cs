namespace Telbetor.Devices
{
    /// <summary>
    /// Implementation of this interface allows device to identify itself
    /// </summary>
    public interface IDiscoverableModularDeviceController
    {
        /// <summary>
        /// Obtains device's discovery parameters – such as serialNumber, versions of software and hardware
        /// </summary>
        /// <returns>Device parameters identifying the device</returns>
        DeviceDiscoveryResult ObtainDeviceDiscoveryParametersModule1();
    }   
} // namespace Telbetor.Devices
