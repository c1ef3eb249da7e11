namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

/// <summary>
/// Only ports listed in ProcessorPorts can be named. line is a raw bit number.
/// </summary>
public interface ISetProcessorPortLine
{
  /// <summary>
  /// Set processor port line number to active state
  /// </summary>
  /// <param name="port">Port</param>
  /// <param name="line">Line number</param>
  /// <param name="active">Set true if line need active (active is high for Atmel DSP processor)</param>
  void SetProcessorPortLine(ProcessorPorts port, byte line, bool active);
}
