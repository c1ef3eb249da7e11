namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

/// <summary>
/// Sets or clears one bit of an order byte; bit 0 is the least significant.
/// </summary>
internal static class BitProcedures
{
    internal static byte SetBitUp(byte value, byte bit) => (byte)(value | (1 << bit));

    internal static byte SetBitDown(byte value, byte bit) => (byte)(value & ~(1 << bit));
}
