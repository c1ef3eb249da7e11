using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT10
{
    /// <summary>
    /// Контроллер устройства PAT10.
    /// </summary>
    [ComponentDataStoragePlace("PAT10SerialController")]
    [System.SerializableAttribute()]
    [Telbetor.ComponentModel.ComponentDescription("CID_PAT10SerialController")]
    [Telbetor.SF.DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Slow)]
    public class PAT10SerialController : PAT10PatternSerialController<PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
    }
}
