using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT1
{
    /// <summary>
    /// Контроллер устройства PAT1.
    /// </summary>
    [ComponentDataStoragePlace("PAT1SerialController")]
    [System.SerializableAttribute()]
    [Telbetor.ComponentModel.ComponentDescription("CID_PAT1SerialController")]
    [Telbetor.SF.DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Slow)]
    public class PAT1SerialController : PAT10PatternSerialController<PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
    }
}
