/*
 * Measurement calls that return their results and an error code through out parameters; the only
 * call with a return value is MeasureOffsetUbUdc, which returns a bool.
 */
using Telbetor.Devices.Products.Major.MZC.MZC310S.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

public interface IMeasurement
{
  /// <summary>
  /// Here errorCode is a byte, while the other measurement calls report a ushort.
  /// </summary>
  void MeasurementV(out MeasurementV measurementV, out byte errorCode);
  void Measurement2C(out MeasurementXC measurementXC, out ushort errorCode);
  void Measurement4C(out MeasurementXC measurementXC, out ushort errorCode);
  void MeasurementAmmeter(out MeasurementXC measurementXC, out ushort errorCode);
  /// <summary>
  /// The converter is chosen with ADType; both the error code and the result come back as ushorts.
  /// </summary>
  void ChannelMeasurement(ADType typeOfAD, byte channelNumber, out ushort errorCode, out ushort measurementResult);
  bool MeasureOffsetUbUdc();
  void MeasureVoltometer(VoltometerChannel channel, bool bitValues, out double measurementResult);
}

/// <summary>
/// Converter choice for ChannelMeasurement: Internal is 0 and External is 1.
/// </summary>
public enum ADType
{
  Internal,
  External,
}
