/*
 * Returns two floats per call through out parameters, given the averaging and period counts.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;

public interface IMeasure
{
    void Measure(out float valueFirst, out float valueSecond, byte numberOfAverage, byte numberOfPeriods);
}
