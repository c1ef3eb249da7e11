namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

/// <summary>
/// Two Re cable types: SE is 0 and HE is 1.
/// </summary>
public enum ReCablesTypes
{
  SE = 0,
  HE = 1
};
