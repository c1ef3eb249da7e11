using Telbetor.Devices.ElvaLix.Container;
using Telbetor.Devices.ElvaLix.Container.Eeprom;
using Telbetor.Devices.ElvaLix.IBP;
using Telbetor.Devices.ElvaLix.Fs;
using Telbetor.Devices.Products.Communication.FS.Families;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X
{
    //# Класс: TDR43XSerialPortCommunication
    //# Группа: Объекты обмена
    //# Описание: Объект обмена
    public class TDR43XSerialPortCommunication : Telbetor.Devices.Communication.SerialPortDeviceCommunicationBase
    {
    }
}
