/*
 * Error codes on separate bits, 1, 2 and 0x20 (32), with NoError as 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

public enum ErrorCode
{
  NoError = 0,
  MeasurementXCNoVoltage = 0x0001,
  MeasurementTExceeded4C = 0x0002,
  MeasurementTExceeded2C = 0x0020
}
