using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

namespace Telbetor.Devices.Products.Major.PAT.PAT10.METROEasiPAT10
{
    /// <summary>
    /// Контроллер устройства METRO EasiPAT10.
    /// </summary>
    [ComponentDataStoragePlace("METROEasiPAT10SerialController")]
    [System.SerializableAttribute()]
    [Telbetor.ComponentModel.ComponentDescription("CID_METROEasiPAT10SerialController")]
    [Telbetor.SF.DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Slow)]
    public class METROEasiPAT10SerialController : PAT10PatternSerialController<MetroIPAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
    }    
}
