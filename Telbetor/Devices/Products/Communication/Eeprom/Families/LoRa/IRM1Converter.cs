using System.Globalization;
using System.Linq;
using System.Text;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

/// <summary>
/// Conversions of the IRM-1 radio frames. A serial number such as "L20071" travels as 4 bytes: the
/// two type characters in ASCII, then the number as a little-endian 16-bit value.
/// </summary>
public static class IRM1Converter
{
    public static string SerialNumberFromFramePayloadToString(byte[] payload) =>
        Encoding.ASCII.GetString(payload, 0, 2) + (payload[2] | (payload[3] << 8)).ToString("D4", CultureInfo.InvariantCulture);

    public static byte[] SerialNumberFromStringToFramePayload(string serialNumber)
    {
        var number = ushort.Parse(serialNumber.Substring(2, 4), CultureInfo.InvariantCulture);
        return Encoding.ASCII.GetBytes(serialNumber.Substring(0, 2)).Concat(new[] { (byte)number, (byte)(number >> 8) }).ToArray();
    }

    /// <summary>
    /// Two hex digits per byte, for example "0B01" gives 0x0B, 0x01.
    /// </summary>
    public static byte[] HexToByteArray(string hex) =>
        Enumerable.Range(0, hex.Length / 2).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToArray();

    /// <summary>
    /// The device sends Int16.MaxValue for a value it has not measured; that becomes NaN.
    /// </summary>
    public static double IntMaxToNan(short value) => value == short.MaxValue ? double.NaN : value;
}
