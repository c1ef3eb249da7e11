/*
 * The parameterless off counterpart of SwitchCurrentSourceRCONT, declared in its own interface.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30
{
    public interface ISwitchCurrentSourceRCONTOff
    {
        void SwitchCurrentSourceRCONTOff();
    }
}
