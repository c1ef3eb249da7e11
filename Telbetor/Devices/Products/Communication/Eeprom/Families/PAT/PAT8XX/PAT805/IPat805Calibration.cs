namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805;

/// <summary>
/// Calibration of a PAT-805 (or of a meter driven as one): channels and relays by calibrated
/// value, measurement and the HV generator.
/// </summary>
public interface IPat805Calibration : IMeasure, IRelay, IHV
{
}
