namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

/// <summary>
/// Reads one converter channel and returns its digital value as an int.
/// </summary>
public interface IReadFromConverter
{
  int ReadFromConverterToDigitalValue(byte channel);
}
