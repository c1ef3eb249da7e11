namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

/// <summary>
/// Six RCD waveform shapes with implicit values 0 to 5.
/// </summary>
public enum RcdShape
{
  RcdSinPositive = 0,
  RcdSinNegative,
  RcdHalfSinPositive,
  RcdHalfSinNegative,
  RcdDcPositive,
  RcdDcNegative
};
