/*
 * Lets a device report its DeviceTypes value through a method call.
 */
namespace Telbetor.Devices
{
    public interface IDeviceTypeIdentification
    {
        DeviceTypes DeviceTypeId();
    }

}
