namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;

/// <summary>
/// Calibration of a PAT-815: channels and relays by calibrated value, measurement, the HV
/// generator and the RCD generator.
/// </summary>
public interface IPat815Calibration : IMeasure, IRelay, IHV, IRcdGenerator
{
}
