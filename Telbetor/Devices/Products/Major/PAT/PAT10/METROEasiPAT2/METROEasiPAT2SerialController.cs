using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;

namespace Telbetor.Devices.Products.Major.PAT.PAT10.METROEasiPAT2
{
    /// <summary>
    /// Контроллер устройства METRO EasiPAT2.
    /// </summary>
    [ComponentDataStoragePlace("METROEasiPAT2SerialController")]
    [System.SerializableAttribute()]
    [Telbetor.ComponentModel.ComponentDescription("CID_METROEasiPAT2SerialController")]
    [Telbetor.SF.DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Slow)]
    public class METROEasiPAT2SerialController : PAT10PatternSerialController<MetroIPAT10SerialPortCommunication<PAT10FrameBuilder>>
    {
    }    
}
