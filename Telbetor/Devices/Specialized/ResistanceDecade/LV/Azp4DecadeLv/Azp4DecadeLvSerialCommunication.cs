/*
 * Binds the shared serial communication layer to this decade's frame builder and to the device
 * name used when searching for it.
 */
using Newtonsoft.Json;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.Azp4DecadeLv;

public class Azp4DecadeLvSerialCommunication : CrossSerialCommunication<Azp4DecadeLvFrameBuilder>
{
    public override string DeviceNameToSearch => "Azp4DecadeLvDevice";
}
