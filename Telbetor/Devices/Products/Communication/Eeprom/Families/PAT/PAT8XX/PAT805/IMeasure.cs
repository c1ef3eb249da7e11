/*
 * Returns one float through an out parameter, given the averaging and period counts.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805;

public interface IMeasure
{
    void Measure(out float value, byte numberParameters, byte numberofPeriods);
}
