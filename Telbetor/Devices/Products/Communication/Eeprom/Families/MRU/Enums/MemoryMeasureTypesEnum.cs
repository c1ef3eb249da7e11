/*
 * Measurement-type codes, each a single uint bit from bit 8 to bit 14, with Empty on bit 31.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;

public enum MemoryMeasureTypesEnum : uint
{
  Re2p            = 1 << 8,
  Re3p            = 1 << 9,
  Re4p            = 1 << 10,
  Re3pClamps      = 1 << 11,
  Re2xClamps      = 1 << 12,
  Rcont           = 1 << 13,
  Resistivity     = 1 << 14,
  /// <summary>
  /// The 1u literal is needed because 1 &lt;&lt; 31 as an int is negative and cannot be converted
  /// to a uint constant.
  /// </summary>
  Empty           = 1u << 31,
}
