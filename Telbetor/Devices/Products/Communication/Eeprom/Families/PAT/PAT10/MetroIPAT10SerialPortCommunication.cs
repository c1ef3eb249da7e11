/*
 * Reuses the PAT10 serial port communication for any PAT10FrameBuilder type and changes only
 * ObtaintDeviceNameReceiveLength, to 20.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10
{
    public class MetroIPAT10SerialPortCommunication<TFrameBuilder> :
        PAT10SerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PAT10FrameBuilder, new()
    {
        protected override int ObtaintDeviceNameReceiveLength => 20;
    }
}
