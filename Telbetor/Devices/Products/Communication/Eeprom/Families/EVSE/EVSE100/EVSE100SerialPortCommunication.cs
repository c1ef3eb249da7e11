/*
 * Gives the EVSE100 family its own serial-port communication type, inheriting all behavior
 * unchanged.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Interfaces.Eeprom.Communication;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100;

#pragma warning disable CS1591, CS8618
/// <summary>
/// Declares no members, so every call resolves to SerialPortDeviceCommunicationBase.
/// </summary>
public class EVSE100SerialPortCommunication : SerialPortDeviceCommunicationBase
#pragma warning restore CS1591, CS8618
{
}
