namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

/// <summary>
/// Wire and cable choices with implicit values 0 to 5.
/// </summary>
public enum WireLength
{
  WireL1_2m = 0,
  WireL5m,
  WireL10m,
  WireL20m,
  CableEvL2_2m,
  SocketEv,
};
