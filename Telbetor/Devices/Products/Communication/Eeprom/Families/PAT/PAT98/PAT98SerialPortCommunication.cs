namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;

/// <summary>
/// Port object of the PAT-98 as a whole; each board talks through its own communication over the
/// shared port.
/// </summary>
public class PAT98SerialPortCommunication : Telbetor.Devices.Communication.SerialPortDeviceCommunicationBase
{
}
