namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Interfaces;

/// <summary>
/// Prepares a test, then fires one shot and waits the given milliseconds before reading status,
/// reporting an interrupted flag and a tripped flag.
/// </summary>
public interface IThermalProtection
{
  void PrepareForTest();
  void RunSingleShotAndGetStatus(uint msDelayBeforeReadStatus, out bool measureInterrupted, out bool protectionTripped);
}
