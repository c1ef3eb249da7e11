/*
 * Unscaled voltage reading for a byte channel, returned through an out float.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30
{
    public interface IVoltageNoScaleMeasure
    {
        void VoltageNoScaleMeasure(byte channel, out float Value);
    }
}
