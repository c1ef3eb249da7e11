/*
 * Supplies the fixed identity of the simulated device from constants: a discovery result that
 * reports success, and a display name built from the same values.
 */
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;


namespace Telbetor.Devices.Products.Major.PQM.Virtual;

public class PqmVirtualHelper
{
    private const string VirtualDeviceName = "PQM-707";
    private const uint VirtualDeviceTypeId = 0x0000_0000;
    private const string VirtualSoftwareVersion = "FW1.13HWb";
    private const string VirtualSerialNumber = "CB1234";
    public const string VirtualHardwareVersion = "FAKE";

    public static DeviceDiscoveryResult Pqm707DeviceDiscoveryResult()
    {
        return new DeviceDiscoveryResult
        {
            DeviceName = VirtualDeviceName,
            OperationResult = true,
            DeviceTypeId = VirtualDeviceTypeId,
            SoftwareVersion = VirtualSoftwareVersion,
            SerialNumber = VirtualSerialNumber,
            HardwareVersion = VirtualHardwareVersion
        };
    }

    public static string GetDeviceName()
    {
        // There is no separator between the version and the serial, which gives "PQM-707
        // FW1.13HWbCB1234".
        return $"{VirtualDeviceName} {VirtualSoftwareVersion}{VirtualSerialNumber}";
    }
}
