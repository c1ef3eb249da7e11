/*
 * Reads and writes two ushort counters, C2 and C4, each with a separate mirror; a counter and its
 * mirror are read and written by separate calls.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

public interface ICounterRegister
{
  ushort ReadCounterC2();
  ushort ReadCounterC2Mirror();
  ushort ReadCounterC4();
  ushort ReadCounterC4Mirror();

  void WriteCounterC2(ushort counter);
  void WriteCounterC2Mirror(ushort counter);
  void WriteCounterC4(ushort counter);
  void WriteCounterC4Mirror(ushort counter);
}
