/*
 * Measures a pre-voltage channel and returns a ushort.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
    public interface IMeasurePreVoltage
    {
        ushort MeasurePreVoltage(MRU20Parameters.PreVoltageMeasureChannel MeasureChannel);
    }
}
