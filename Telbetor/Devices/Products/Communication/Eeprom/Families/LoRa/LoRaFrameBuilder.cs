using System.Text;
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

/// <summary>
/// Builds the AT command frames of the LoRa radio module: the command text in ASCII, ended by CR LF.
/// </summary>
public class LoRaFrameBuilder : DeviceCommunicationFrameBuilder
{
    public byte[] CommandFrameCreator(string command) => Encoding.ASCII.GetBytes(command + "\r\n");
}
