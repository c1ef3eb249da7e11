/*
 * A single parameterless call that switches the RCONT current source.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30
{
    public interface ISwitchCurrentSourceRCONT
    {
        void SwitchCurrentSourceRCONT();
    }
}
