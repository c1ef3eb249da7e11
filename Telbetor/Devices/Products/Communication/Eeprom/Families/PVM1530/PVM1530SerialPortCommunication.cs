/*
 * Declares the PVM1530 serial port communication type, which adds nothing to its base.
 */
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530
{
    public class PVM1530SerialPortCommunication : SerialPortDeviceCommunicationBase
    {
    }
}
