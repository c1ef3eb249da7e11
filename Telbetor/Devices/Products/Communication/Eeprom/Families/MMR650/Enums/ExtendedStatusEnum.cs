namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Маски и сдвиги расширенного статуса измерителя
/// </summary>
public enum ExtendedStatusEnum : byte
{
    /// <summary>
    /// The state is status &amp; 0x0F. The mode is (status &amp; 0x60) &gt;&gt; 5, because
    /// MeterModeBitShift is a shift count and not a mask. For example, 0x23 gives mode 1 and state
    /// 3.
    /// </summary>
    MeterStateBitMask = 0b00001111,
    MeterModeMask = 0b01100000,
    MeterModeBitShift = 0b00000101
}
