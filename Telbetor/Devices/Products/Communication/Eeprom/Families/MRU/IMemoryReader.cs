/*
 * Reads one measure-memory page by bank and cell, or the last busy cell of a bank.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;

public interface IMemoryReader
{
  MeasureMemoryResultContainer ReadMeasureMemoryPage(byte bank, byte cell);
  byte GetLastBusyCellForBank(byte bank);
}
