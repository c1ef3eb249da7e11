/*
 * Serial-port communication for this family; it takes all of its behaviour from
 * SerialPortDeviceCommunicationBase and adds nothing.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Containers;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511
{
    public class MIC2511SerialPortCommunication : SerialPortDeviceCommunicationBase
    {
    }
}
