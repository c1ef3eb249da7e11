using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

/// <summary>
/// Turns a module reply into text: printable ASCII (0x20 to 0x7E) and the CR and LF line ends are
/// kept, every other byte is dropped.
/// </summary>
public static class VisibleAsciiBytesEncoding
{
    public static string VisibleAsciiByteToString(byte[] data) =>
        new string(data.Where(b => b is >= 0x20 and <= 0x7E or (byte)'\r' or (byte)'\n').Select(b => (char)b).ToArray());
}
