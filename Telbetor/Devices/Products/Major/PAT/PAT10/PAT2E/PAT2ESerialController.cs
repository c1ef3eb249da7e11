using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT2E
{
    /// <summary>
    /// Контроллер устройства PAT2E.
    /// </summary>
    [ComponentDataStoragePlace("PAT2ESerialController")]
    [System.SerializableAttribute()]
    [Telbetor.ComponentModel.ComponentDescription("CID_PAT2ESerialController")]
    [Telbetor.SF.DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Slow)]
    public class PAT2ESerialController : PAT10PatternSerialController<PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
    }
}
