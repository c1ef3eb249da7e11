using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

namespace Telbetor.Devices.Products.Major.PAT.PAT10.PAT2
{
    /// <summary>
    /// Контроллер устройства PAT2.
    /// </summary>
    [ComponentDataStoragePlace("PAT2SerialController")]
    [System.SerializableAttribute()]
    [Telbetor.ComponentModel.ComponentDescription("CID_PAT2SerialController")]
    [Telbetor.SF.DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Slow)]
    public class PAT2SerialController : PAT10PatternSerialController<PAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
    }
}
