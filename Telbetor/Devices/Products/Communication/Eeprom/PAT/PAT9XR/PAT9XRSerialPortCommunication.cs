using Telbetor.Devices.Products.Communication.FS.Families;

namespace Telbetor.Devices.Products.Communication.Eeprom.PAT.PAT9XR
{
    //# Класс: PAT9XRSerialPortCommunication
    //# Группа: Объекты обмена
    //# Описание: Объект обмена прототипом прибора
    public class PAT9XRSerialPortCommunication : Telbetor.Devices.Communication.SerialPortDeviceCommunicationBase
    {
    }
}
