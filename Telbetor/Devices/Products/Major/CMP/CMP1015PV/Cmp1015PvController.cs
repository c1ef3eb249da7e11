/*
 * Adds discovery to the CMP-1015-PV controller by packing a ping result and a fixed device name
 * into a DeviceDiscoveryResult.
 */
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Commands;

namespace Telbetor.Devices.Products.Major.CMP.CMP1015PV;

public class Cmp1015PvController : Communication.CEM.Families.CMP1015PV.Cmp1015PvController<Cmp1015PvFrameDecoder, Cmp1015PvFrameBuilder>, IDiscoverableDeviceController
{
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        // Blocks the calling thread until PingAsync(3000) finishes; the background variant calls
        // this same method, so it blocks too.
        var pingResult = PingAsync(3000).GetAwaiter().GetResult();
        return new DeviceDiscoveryResult
        {
            DeviceName = ObtainDeviceName(), 
            OperationResult = pingResult
        };
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return ObtainDeviceDiscoveryParameters();
    }

    public string ObtainDeviceName()
    {
        return "CMP-1015-PV CM";
    }
}
