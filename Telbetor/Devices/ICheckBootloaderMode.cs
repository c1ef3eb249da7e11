/*
 * Adds a bootloader-mode check that returns a bool to a discoverable controller.
 */
namespace Telbetor.Devices
{
    public interface ICheckBootloaderMode : IDiscoverableDeviceController
    {
        bool CheckBootloaderMode();
    }
}
